using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    public partial class AddPaymentStatus : Migration
    {
    }
}
