using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations;

public partial class addInvoices : Migration
{
}
