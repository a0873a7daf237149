/*
 * Builds a fresh SQLite database from the shipped Client.sql script. It then writes one palette
 * with one material through the Entity Framework context and reads them back in a new context,
 * checking the fields and the link between the two rows.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.DalWrapper.Tests
{
    [TestClass]
    public class ClientEntitiesTest
    {
        [TestMethod]
        public void RowsWrittenThroughClientEntitiesAreReadBack()
        {
            // App.config's data folder is ".", so the database lies in the working directory.
            File.Delete("Client.sqlite");
            using (var connection = new SQLiteConnection("data source=Client.sqlite"))
            using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Client.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            using (var entities = new ClientEntities())
            {
                var palette = new CustomPalette { CustomPalettesId = 1, Name = "Office" };
                palette.tblCustomPalettesMaterials.Add(new CustomPalettesMaterial { CustomPalettesMaterialsId = 2, ResinId = 9, Name = "Cyan", RedStr = "0" });
                entities.CustomPalettes.Add(palette);
                entities.SaveChanges();
            }

            using (var entities = new ClientEntities())
            {
                // A new context means the rows come from the database, not from tracked objects;
                // Include loads the materials with the palette, and Single fails if more than one
                // palette exists.
                var palette = entities.CustomPalettes.Include(p => p.tblCustomPalettesMaterials).Single();
                palette.Name.Should().Be("Office");
                // CustomPalettesId was never set on the material, so its expected value 1 shows
                // the foreign key was filled in from the parent on save.
                palette.tblCustomPalettesMaterials.Should().ContainSingle()
                    .Which.Should().BeEquivalentTo(new { CustomPalettesMaterialsId = 2, CustomPalettesId = 1, ResinId = 9, Name = "Cyan", RedStr = "0" });
            }
        }
    }
}
