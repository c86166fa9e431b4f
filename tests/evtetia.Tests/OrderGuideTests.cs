/*
 * Seeds location 9101 (T-G01) with two stock pallets, order TG-ORD with guide lines for TG100 (3
 * pieces on pallet 0968000101) and TG12345678 (2 pieces on pallet 0986000102), order TG-ORD2 with
 * three one-piece lines, and 2 picked pieces of TG100 in the history. The tests read the guide,
 * totals and location back, then send different scans to Check_Pallet_or_Code to see whether each
 * one reaches the pallet check or the code check.
 */
using System;
using Xunit;

namespace evtetia.Tests
{
    public class OrderGuideTests : IDisposable
    {
        public OrderGuideTests()
        {
            Api.Sql("INSERT INTO tbl_location VALUES (9101, @p0)", "T-G01");
            Api.Sql("INSERT INTO tbl_stock(PalletId, Note_PalletId, ID_Location, Code, PCS) VALUES (@p0, @p0, 9101, @p1, 5), (@p2, @p2, 9101, @p3, 2)",
                "0968000101", "TG100", "0986000102", "TG12345678");
            // The number before 'NEW' is the guide piece count, which becomes the denominator of
            // the Loading text.
            Api.Sql("INSERT INTO tbl_orderguide VALUES (@p0, 9101, @p1, @p2, @p2, 3, 'NEW'), (@p0, 9101, @p3, @p4, @p4, 2, 'NEW')",
                "TG-ORD", "TG100", "0968000101", "TG12345678", "0986000102");
            // One code on two pallets of another order, which also holds this order's TG100 on another pallet.
            Api.Sql("INSERT INTO tbl_orderguide VALUES (@p0, 9101, @p1, @p2, @p2, 1, 'NEW'), (@p0, 9101, @p1, @p3, @p3, 1, 'NEW'), (@p0, 9101, @p4, @p3, @p3, 1, 'NEW')",
                "TG-ORD2", "TG300", "9900000102", "9900000103", "TG100");
            // These 2 picked pieces under TG-IMP are what the Loading, PCS_loaded and sPcs values
            // below count.
            Api.Sql("INSERT INTO tbl_history(ID_Location, Code, PCS, PalletStatus, Imp_Id, ID_Order) VALUES (9101, @p0, 2, 'PICKING', @p1, @p2)",
                "TG100", "TG-IMP", "TG-ORD");
        }

        public void Dispose()
        {
            Api.Sql("DELETE FROM tbl_history WHERE ID_Order = @p0", "TG-ORD");
            Api.Sql("DELETE FROM tbl_orderguide WHERE ID_order IN (@p0, @p1)", "TG-ORD", "TG-ORD2");
            Api.Sql("DELETE FROM tbl_stock WHERE ID_Location = 9101");
            Api.Sql("DELETE FROM tbl_location WHERE ID_Location = 9101");
        }

        [Fact]
        public void Order_guide_lists_each_line_with_loaded_over_guide()
        {
            var info = Api.Get("orders/GetOrder_info?order_id=TG-ORD");
            var guide = Api.Get("orders/Get_order_Guide?order_id=TG-ORD");

            // Total is 2 because only TG-ORD's lines are listed; Loading is loaded over guide, so
            // 2/3 from the history row and 0/2 where nothing was picked.
            Assert.Equal(2, (int)info["Total"]);
            Assert.Equal("T-G01", (string)info["Data"][0]["Location"]);
            Assert.Equal("2/3", (string)info["Data"][0]["Loading"]);
            Assert.Equal("0/2", (string)info["Data"][1]["Loading"]);
            Assert.Equal(info["Data"].ToString(), guide.ToString());
        }

        [Fact]
        public void Order_totals_add_up_guide_and_loaded_pieces()
        {
            var total = Api.Get("orders/GetTotalOrder_info?order_id=TG-ORD")["Data"][0];
            var pcs = Api.Get("orders/GetPcs_Guide?order_id=TG-ORD");

            // PCS_guide is 3 + 2 = 5, and PCS_loaded is the single history row's 2.
            Assert.Equal(5, (int)total["PCS_guide"]);
            Assert.Equal(2, (int)total["PCS_loaded"]);
            Assert.Equal("TG-IMP", (string)total["Imp_ID"]);
            Assert.Equal(5, (int)pcs["Data"][0]["sPcs"]);
        }

        [Fact]
        public void Location_lookup_answers_its_id()
        {
            var result = Api.Get("orders/Selecttbllocation?location=T-G01");

            Assert.Equal(9101, (int)result["Data"][0]["ID_Location"]);
        }

        /// <summary>
        /// Pallet 9900000102 sits only on TG-ORD2's guide, yet when scanned under TG-ORD it still
        /// resolves to TG300; 0986000102 has ten characters, like the code TG12345678.
        /// </summary>
        [Theory]
        [InlineData("9900000102", "TG300")]
        [InlineData("0968000101", "TG100")]
        [InlineData("0986000102", "TG12345678")]
        public void A_pallet_scan_goes_to_the_pallet_check(string scan, string code)
        {
            var result = Api.Get("orders/Check_Pallet_or_Code?str=" + scan + "&ID_Location=9101&impid=TG-IMP&OrderId=TG-ORD");

            Assert.Equal(1, (int)result["status"]);
            Assert.Equal(code, (string)result["Data"]["item_code"]);
        }

        [Fact]
        public void A_code_scan_goes_to_the_code_check_with_its_stock_and_picked_count()
        {
            // The scan decodes to ' TG100 extra' and the expected values are TG100's, so the
            // spaces and the trailing word are dropped; it takes TG-ORD's pallet 0968000101 rather
            // than TG-ORD2's, with guide 3, stock 5 and 2 picked.
            var result = Api.Get("orders/Check_Pallet_or_Code?str=%20TG100%20extra&ID_Location=9101&impid=TG-IMP&OrderId=TG-ORD")["Data"];

            Assert.Equal("3", (string)result["Pcs_Guide"]);
            Assert.Equal("5", (string)result["LuuPcs"]);
            Assert.Equal("0968000101", (string)result["luu_Pallet_ID"]);
            Assert.Equal(2, (int)result["sPcs"]);
        }

        [Fact]
        public void A_ten_character_code_without_a_pallet_prefix_goes_to_the_code_check()
        {
            var result = Api.Get("orders/Check_Pallet_or_Code?str=TG12345678&ID_Location=9101&impid=TG-IMP&OrderId=TG-ORD");

            Assert.Equal("TG12345678", (string)result["Data"]["item_code"]);
            Assert.Equal("0986000102", (string)result["Data"]["luu_Pallet_ID"]);
        }

        [Fact]
        public void An_empty_scan_answers_an_empty_result()
        {
            // A scan of two spaces counts as empty.
            var result = Api.Get("orders/Check_Pallet_or_Code?str=%20%20&ID_Location=9101&impid=TG-IMP&OrderId=TG-ORD");

            Assert.Equal(0, (int)result["status"]);
            Assert.False(result["Data"].HasValues);
        }

        [Fact]
        public void A_code_on_several_guide_rows_asks_for_the_pallet_id()
        {
            // TG300 lies on two of TG-ORD2's guide rows, on pallets 9900000102 and 9900000103, so
            // the code alone cannot pick one and the answer asks for the pallet id.
            var result = Api.Get("orders/Check_Pallet_or_Code?str=TG300&ID_Location=9101&impid=TG-IMP&OrderId=TG-ORD2");

            Assert.Equal(0, (int)result["Total"]);
            Assert.Contains("Pallet ID", (string)result["msg"]);
        }
    }
}
