using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    public partial class Add_RequestedFor : Migration
    {
        /// <summary>
        /// Empty constructor; the Up and Down schema changes live in the other part of this partial
        /// class.
        /// </summary>
        public Add_RequestedFor()
        {
        }
    }
}
