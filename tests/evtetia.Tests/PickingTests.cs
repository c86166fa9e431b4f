/*
 * Seeds location 9201 with two stock rows, TP100 with 5 pieces and TP200 with 4, and order TP-ORD
 * with guide lines asking for 3 and 4 of them. Each test posts a pick, or seeds history directly,
 * then reads back the stock pieces, the summed history and the view's Loaded count to see what was
 * written. Dispose also deletes the history rows that picks add, before it removes the guide,
 * stock and location rows.
 */
using System;
using Xunit;

namespace evtetia.Tests
{
    public class PickingTests : IDisposable
    {
        /// <summary>
        /// Appended after the IDSTOCK value, so its leading &amp; starts the next parameter, and an
        /// empty IDSTOCK still leaves the query well formed.
        /// </summary>
        const string Order = "&UserId=tester&ImpId=TP-IMP&OrderID=TP-ORD";
        readonly int pieceStock;
        readonly int packageStock;

        public PickingTests()
        {
            Api.Sql("INSERT INTO tbl_location VALUES (9201, @p0)", "T-P01");
            Api.Sql("INSERT INTO tbl_stock(PalletId, Note_PalletId, ID_Location, Code, PCS) VALUES (@p0, @p0, 9201, @p1, 5), (@p2, @p2, 9201, @p3, 4)",
                "9900000201", "TP100", "9900000202", "TP200");
            Api.Sql("INSERT INTO tbl_orderguide VALUES (@p0, 9201, @p1, @p2, @p2, 3, 'NEW'), (@p0, 9201, @p3, @p4, @p4, 4, 'NEW')",
                "TP-ORD", "TP100", "9900000201", "TP200", "9900000202");
            // The insert does not set ID_Stock, so each row's id is read back by its code for use
            // in the pick requests.
            pieceStock = Api.Sql("SELECT ID_Stock FROM tbl_stock WHERE Code = @p0", "TP100");
            packageStock = Api.Sql("SELECT ID_Stock FROM tbl_stock WHERE Code = @p0", "TP200");
        }

        public void Dispose()
        {
            Api.Sql("DELETE FROM tbl_history WHERE ID_Order = @p0", "TP-ORD");
            Api.Sql("DELETE FROM tbl_orderguide WHERE ID_order = @p0", "TP-ORD");
            Api.Sql("DELETE FROM tbl_stock WHERE ID_Location = 9201");
            Api.Sql("DELETE FROM tbl_location WHERE ID_Location = 9201");
        }

        static int StockPcs(int idStock)
        {
            return Api.Sql("SELECT PCS FROM tbl_stock WHERE ID_Stock = @p0", idStock);
        }

        static int Loaded(string code)
        {
            // Loaded comes from the view vt_orderguide_na0, for this order's line with the given
            // code.
            return Api.Sql("SELECT Loaded FROM vt_orderguide_na0 WHERE ID_order = @p0 AND Code = @p1", "TP-ORD", code);
        }

        static int HistoryPcs(string code)
        {
            // Counts only pieces recorded under TP-IMP for TP-ORD.
            return Api.Sql("SELECT SUM(PCS) FROM tbl_history WHERE ID_Order = @p0 AND Code = @p1 AND Imp_Id = @p2", "TP-ORD", code, "TP-IMP");
        }

        [Fact]
        public void Picking_takes_one_piece_through_the_procedure()
        {
            var result = Api.Post("orders/Picking?IDSTOCK=" + pieceStock + Order + "&Code=TP100")["Data"][0];

            // One pick of TP100: 1 piece picked, the first guide line shows 1/3, stock goes from 5
            // to 4, and history and Loaded are both 1.
            Assert.Equal(1, (int)result["sPcs"]);
            Assert.Equal("1/3", (string)result["Data2"][0]["Loading"]);
            Assert.Equal(4, StockPcs(pieceStock));
            Assert.Equal(1, HistoryPcs("TP100"));
            Assert.Equal(1, Loaded("TP100"));
        }

        [Fact]
        public void Picking_test_takes_one_piece_inline()
        {
            var result = Api.Post("orders/Picking_test?IDSTOCK=" + pieceStock + Order);

            Assert.Equal(1, (int)result["Data"][0]["sPcs"]);
            Assert.Equal(4, StockPcs(pieceStock));
            Assert.Equal(1, Loaded("TP100"));
        }

        [Fact]
        public void Picking_a_whole_package_empties_its_stock_row()
        {
            // The whole TP200 row moves at once: 4 pieces picked, its line (second in Data2) reads
            // 4/4, and its stock drops from 4 to 0.
            var result = Api.Post("orders/Picking_nguyenkien?IDSTOCK=" + packageStock + Order + "&Code=TP200")["Data"][0];

            Assert.Equal(4, (int)result["sPcs2"]);
            Assert.Equal("4/4", (string)result["Data2"][1]["Loading"]);
            Assert.Equal(0, StockPcs(packageStock));
            Assert.Equal(4, HistoryPcs("TP200"));
            Assert.Equal(4, Loaded("TP200"));
        }

        [Fact]
        public void A_failed_pick_says_so_and_writes_nothing()
        {
            // IDSTOCK is sent empty; the answer is status 0 with the fixed failure message, and
            // stock and Loaded keep their seeded values.
            var result = Api.Post("orders/Picking?IDSTOCK=" + Order + "&Code=TP100");

            Assert.Equal(0, (int)result["status"]);
            Assert.Equal("Lưu dữ liệu không thành công", (string)result["msg"]);
            Assert.Equal(5, StockPcs(pieceStock));
            Assert.Equal(0, Loaded("TP100"));

            // A code longer than the procedure takes: the history row is not kept without the stock change.
            result = Api.Post("orders/Picking_nguyenkien?IDSTOCK=" + packageStock + Order + "&Code=" + new string('C', 31));

            // Status is 0, stock stays at 4, and no history row remains for that stock id.
            Assert.Equal(0, (int)result["status"]);
            Assert.Equal(4, StockPcs(packageStock));
            Assert.Equal(0, Api.Sql("SELECT COUNT(*) FROM tbl_history WHERE ID_Stock = @p0", packageStock));
        }

        [Fact]
        public void Picked_counts_sum_the_pieces()
        {
            // Two history rows of 1 and 2 pieces; both endpoints must report their sum, 3.
            Api.Sql("INSERT INTO tbl_history(ID_Location, Code, PCS, PalletStatus, Imp_Id, ID_Order) VALUES (9201, @p0, 1, 'PICKING', @p1, @p2), (9201, @p0, 2, 'PICKING', @p1, @p2)",
                "TP100", "TP-IMP", "TP-ORD");

            var grouped = Api.Get("orders/SelectSumPcsGroupCode_GroupImp_id?impid=TP-IMP&Code=TP100&OrderId=TP-ORD");
            var pieces = Api.Get("orders/SelectSumPcsGroupCode_Imp_id?impid=TP-IMP&Code=TP100&OrderId=TP-ORD");

            Assert.Equal(3, (int)grouped["Data"][0]["sPcs"]);
            Assert.Equal(3, (int)pieces["Data"][0]["sPcs"]);
        }

        [Fact]
        public void Finish_picking_closes_the_order_and_lists_the_lines_still_short()
        {
            // These 4 pieces of TP200 meet its 4-piece line, leaving TP100 at 0 of 3.
            Api.Sql("INSERT INTO tbl_history(ID_Location, Code, PCS, PalletStatus, Imp_Id, ID_Order) VALUES (9201, @p0, 4, 'PICKING', @p1, @p2)",
                "TP200", "TP-IMP", "TP-ORD");

            var result = Api.Post("orders/FinishPicking?UserId=tester&OrderID=TP-ORD");

            // Only the short TP100 line is listed, already FINISHED, and afterwards no line of
            // TP-ORD keeps any other status.
            Assert.Equal(1, (int)result["Total"]);
            Assert.Equal("TP100", (string)result["Data"][0]["Code"]);
            Assert.Equal("FINISHED", (string)result["Data"][0]["Status"]);
            Assert.Equal(0, Api.Sql("SELECT COUNT(*) FROM tbl_orderguide WHERE ID_order = @p0 AND Status <> 'FINISHED'", "TP-ORD"));
        }
    }
}
