#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Works.Dispatcher.Migrations
{

    public partial class addPayments : Migration
    {
    }
}
