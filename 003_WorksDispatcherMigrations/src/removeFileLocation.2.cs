using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

namespace Works.Dispatcher.Migrations
{
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20250220131809_removeFileLocation")]
    public partial class removeFileLocation : Migration
    {
        /// <summary>
        /// Empty constructor; the migration id in the attribute above sets its order among the
        /// context's migrations.
        /// </summary>
        public removeFileLocation()
        {
        }
    }
}
