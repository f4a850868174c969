/*
 * Work-linked contact with a name and phone number. Its protected copy constructor lets subclasses
 * start from an existing contact.
 */
namespace Works.Dispatcher.Works
{
    public class Contact : WorkData
    {
        protected Contact(Contact contact)
        {
            Name = contact.Name;
            Tel = contact.Tel;
        }

        public Contact()
        {
        }

        public string Name { get; set; }
        public string Tel { get; set; }

        public virtual string? Type { get; set; }

        /// <summary>
        /// Type "A" and Tel "5" give "(A)5", and a null Type gives "()5".
        /// </summary>
        public override string? ToString() => $"({Type}){Tel}";
    }
}
