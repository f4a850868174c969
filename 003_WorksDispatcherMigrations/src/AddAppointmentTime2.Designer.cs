using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    public partial class AddAppointmentTime2 : Migration
    {

    }
}
