#pragma warning disable 1591

namespace Works.Dispatcher.Migrations
{
    partial class updateInvoice5
    {
    }
}
