/*
 * Round-trips Imns entries: SetImns output, wrapped in an Imnss root element, is parsed back by
 * GetImns with equal names, codes and subdivision codes in the same order, and GetImns(null)
 * yields an empty list.
 */
using System.Collections.Generic;
using IS.DaldeNia.Core.Data;
using Xunit;

namespace IS.DaldeNia.DAL.Common.Tests
{
    public class UserOptionImnsTests
    {
        [Fact]
        public void GetImnsReadsBackTheEntriesThatSetImnsWrote()
        {
            // Markup characters in the first name exercise escaping, and the empty subdivision
            // code must come back as an empty string, not null.
            var imns = new List<Imns>
            {
                new Imns { ImnsName = "ИФНС № 1 <Центр> & \"Юг\"", ImnsCode = "7701", ImnsSubdivisionCode = "01" },
                new Imns { ImnsName = "ИФНС № 2", ImnsCode = "7702", ImnsSubdivisionCode = "" },
            };

            var read = UserOptionDAO.GetImns("<Imnss>" + UserOptionDAO.SetImns(imns) + "</Imnss>");

            Assert.Equal(2, read.Count);
            for (var i = 0; i < imns.Count; i++)
            {
                Assert.Equal(imns[i].ImnsName, read[i].ImnsName);
                Assert.Equal(imns[i].ImnsCode, read[i].ImnsCode);
                Assert.Equal(imns[i].ImnsSubdivisionCode, read[i].ImnsSubdivisionCode);
            }

            Assert.Empty(UserOptionDAO.GetImns(null));
        }
    }
}
