using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Works.Dispatcher.EntityFrameworkCore;

#nullable disable

namespace Works.Dispatcher.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DispatcherDbContext))]
    [Migration("20240229133410_Created_Work_Entity")]
    public partial class Created_Work_Entity : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The generated body of this first migration is lost; only the helpers below remain.
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        private static void ConfigureUserOrganizationUnits<TColumns>(CreateTableBuilder<TColumns> table)
        {
            // Column order sets the key order, so OrganizationUnitId leads and UserId follows.
            table.PrimaryKey("PK_AbpUserOrganizationUnits", Key<TColumns>("OrganizationUnitId", "UserId"));

            // Both foreign keys cascade, so deleting either a unit or a user removes its
            // membership rows.
            table.ForeignKey(
                name: "FK_AbpUserOrganizationUnits_AbpOrganizationUnits_OrganizationUnitId",
                column: Key<TColumns>("OrganizationUnitId"),
                principalTable: "AbpOrganizationUnits",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            table.ForeignKey(
                name: "FK_AbpUserOrganizationUnits_AbpUsers_UserId",
                column: Key<TColumns>("UserId"),
                principalTable: "AbpUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        private static void ConfigureUserRoles<TColumns>(CreateTableBuilder<TColumns> table)
        {
            // The key makes each user-role pair unique; here UserId leads.
            table.PrimaryKey("PK_AbpUserRoles", Key<TColumns>("UserId", "RoleId"));

            table.ForeignKey(
                name: "FK_AbpUserRoles_AbpRoles_RoleId",
                column: Key<TColumns>("RoleId"),
                principalTable: "AbpRoles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            table.ForeignKey(
                name: "FK_AbpUserRoles_AbpUsers_UserId",
                column: Key<TColumns>("UserId"),
                principalTable: "AbpUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        private static void ConfigureUserTokens<TColumns>(CreateTableBuilder<TColumns> table)
        {
            // A user holds at most one token per login provider and token name.
            table.PrimaryKey("PK_AbpUserTokens", Key<TColumns>("UserId", "LoginProvider", "Name"));

            // Deleting a user removes all of that user's tokens.
            table.ForeignKey(
                name: "FK_AbpUserTokens_AbpUsers_UserId",
                column: Key<TColumns>("UserId"),
                principalTable: "AbpUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the column selector that the table builder expects, such as x =&gt; x.UserId,
        /// from property names on the anonymous column type; each name must match a property of
        /// TColumns.
        /// </summary>
        private static Expression<Func<TColumns, object>> Key<TColumns>(params string[] columnNames)
        {
            var x = Expression.Parameter(typeof(TColumns), "x");
            var members = columnNames.Select(name => Expression.Property(x, name)).ToArray();

            // A single column is returned as a direct property access rather than wrapped in a
            // tuple.
            if (members.Length == 1)
            {
                return Expression.Lambda<Func<TColumns, object>>(members[0], x);
            }

            var types = members.Select(member => member.Type).ToArray();
            // Composite keys become a Tuple built from the properties in the given order; only
            // two- and three-part keys are covered here.
            var keyType = members.Length == 2
                ? typeof(Tuple<,>).MakeGenericType(types)
                : typeof(Tuple<,,>).MakeGenericType(types);

            return Expression.Lambda<Func<TColumns, object>>(Expression.New(keyType.GetConstructor(types), members), x);
        }
    }
}
