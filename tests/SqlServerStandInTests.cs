using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using IS.DaldeNia.Stubs.SqlServer;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    /// <summary>
    /// The SQL Server stand-in through System.Data.SqlClient alone, with the statement shapes of EF6 and the DAOs.
    /// </summary>
    public class SqlServerStandInTests : IDisposable
    {
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "standin-tests-" + Guid.NewGuid().ToString("N"));
        private readonly SqlServerStandIn _server;

        public SqlServerStandInTests()
        {
            _server = SqlServerStandIn.Start(0, _dataFolder);
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dataFolder, true);
        }

        private SqlConnection Open(string database)
        {
            var c = new SqlConnection("Data Source=127.0.0.1," + _server.Port + ";Initial Catalog=" + database + ";User ID=sa;Password=x;");
            c.Open();
            return c;
        }

        private static int Execute(SqlConnection c, string sql, SqlTransaction tx = null)
        {
            using (var cmd = new SqlCommand(sql, c, tx)) return cmd.ExecuteNonQuery();
        }

        [Fact]
        public void SqlClient_CreatesInsertsReadsUpdatesDeletesAndCallsProcedures()
        {
            using (var master = Open("master")) Execute(master, "CREATE DATABASE [Cars]");
            using (var c = Open("Cars"))
            {
                Execute(c, @"CREATE TABLE [dbo].[CarSet] ([Id] bigint IDENTITY(1,1) NOT NULL, [Vin] nvarchar(50) NOT NULL, [Made] datetime NOT NULL,
                    [IsActive] bit NOT NULL, [Price] decimal(18,2) NULL, [Photo] varbinary(max) NULL, [Key] uniqueidentifier NULL,
                    CONSTRAINT [PK_CarSet] PRIMARY KEY CLUSTERED ([Id] ASC))
                    CREATE TABLE [dbo].[OwnerSet] ([Id] bigint IDENTITY(1,1) PRIMARY KEY, [Car_Id] bigint NOT NULL REFERENCES [dbo].[CarSet] ([Id]), [Name] nvarchar(100) NULL)");
                Execute(c, "CREATE PROCEDURE [dbo].[spCountCars] @IsActive bit, @From datetime = NULL AS SELECT COUNT(*) FROM [dbo].[CarSet] WHERE [IsActive] = @IsActive AND (@From IS NULL OR [Made] >= @From)");
                var made = new DateTime(2024, 5, 6, 7, 8, 9, 123);
                var key = Guid.NewGuid();
                long Insert(string vin, bool active)
                {
                    using (var cmd = new SqlCommand("INSERT [dbo].[CarSet]([Vin], [Made], [IsActive], [Price], [Photo], [Key])\r\nVALUES (@0, @1, @2, @3, @4, @5)\r\n"
                        + "SELECT [Id]\r\nFROM [dbo].[CarSet]\r\nWHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()", c))
                    {
                        cmd.Parameters.AddWithValue("@0", vin);
                        cmd.Parameters.Add("@1", SqlDbType.DateTime2).Value = made;
                        cmd.Parameters.AddWithValue("@2", active);
                        cmd.Parameters.AddWithValue("@3", 1234.56m);
                        cmd.Parameters.AddWithValue("@4", new byte[] { 1, 2, 3 });
                        cmd.Parameters.AddWithValue("@5", key);
                        return (long)cmd.ExecuteScalar();
                    }
                }
                Assert.Equal(1L, Insert("X1", true));
                Assert.Equal(2L, Insert("ВИН2", false));
                Assert.Equal(2, Execute(c, "INSERT INTO [dbo].[OwnerSet] ([Car_Id], [Name]) VALUES (1, N'Иванов'), (2, N'Петров')"));

                using (var cmd = new SqlCommand("SELECT TOP (1) c.[Id], c.[Vin], c.[Made], c.[IsActive], c.[Price], c.[Photo], c.[Key], o.[Name] FROM [dbo].[CarSet] AS c "
                    + "INNER JOIN [dbo].[OwnerSet] AS o ON o.[Car_Id] = c.[Id] WHERE c.[Price] > @min ORDER BY c.[Id] DESC", c))
                {
                    cmd.Parameters.AddWithValue("@min", 100m);
                    using (var r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        Assert.Equal(2L, r.GetInt64(0));
                        Assert.Equal("ВИН2", r.GetString(1));
                        Assert.Equal(made, r.GetDateTime(2));
                        Assert.False(r.GetBoolean(3));
                        Assert.Equal(1234.56m, r.GetDecimal(4));
                        Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])r[5]);
                        Assert.Equal(key, r.GetGuid(6));
                        Assert.Equal("Петров", r.GetString(7));
                        Assert.False(r.Read());
                    }
                }

                Assert.Equal(2, Execute(c, "UPDATE [dbo].[CarSet] SET [IsActive] = 1 WHERE [Price] IS NOT NULL"));
                using (var tx = c.BeginTransaction())
                {
                    Assert.Equal(1, Execute(c, "DELETE [dbo].[OwnerSet] WHERE [Car_Id] = 1", tx));
                    tx.Rollback();
                }
                using (var tx = c.BeginTransaction())
                {
                    Assert.Equal(1, Execute(c, "DELETE [dbo].[OwnerSet] WHERE [Car_Id] = 2", tx));
                    tx.Commit();
                }
                using (var cmd = new SqlCommand("SELECT [Name] FROM [dbo].[OwnerSet]", c)) Assert.Equal("Иванов", cmd.ExecuteScalar());

                using (var cmd = new SqlCommand("dbo.spCountCars", c) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("@IsActive", true);
                    Assert.Equal(2, cmd.ExecuteScalar());
                    cmd.Parameters.AddWithValue("@From", made.AddDays(1));
                    Assert.Equal(0, cmd.ExecuteScalar());
                }

                var e = Assert.Throws<SqlException>(() => Execute(c, "INSERT INTO [dbo].[OwnerSet] ([Car_Id]) VALUES (99)"));
                Assert.Equal(547, e.Number);
            }
        }
    }
}
