/*
 * Pins how LogTableMapper derives log table names and parent column names from types alone, with
 * no database.
 */
using IS.DaldeNia.Core.Data;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    public class LogTableMapperTests
    {
        [Fact]
        public void OperationTypesLogToTheirOperationSetTablesOthersToTheirSet()
        {
            Assert.Equal("OperationSet_CheckupRegisteredCarOperation_Log", LogTableMapper.GetTableName(typeof(CheckupRegisteredCarOperation)));
            Assert.Equal("UserOptionSet_Log", LogTableMapper.GetTableName(typeof(UserOption)));
        }

        [Fact]
        public void ChildrenOfOperationsPointAtOperationIdOthersAtTheirParentId()
        {
            // The generic argument picks the column. OperationSpecialDocument gets Operation_Id,
            // while UserOption gets the parent type's name plus _Id.
            Assert.Equal("Operation_Id", LogTableMapper.GetParentColumnName<OperationSpecialDocument>(typeof(CarOperation)));
            Assert.Equal("CarOperation_Id", LogTableMapper.GetParentColumnName<UserOption>(typeof(CarOperation)));
        }
    }
}
