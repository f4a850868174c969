using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    public partial class UpdateWorkContractorIds2 : Migration
    {
      
    }
}
