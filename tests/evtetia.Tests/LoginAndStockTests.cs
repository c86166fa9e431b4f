/*
 * Seeds one staff user, one in-stock pallet and two truck-load rows, then checks the login, truck
 * list and pallet lookup endpoints against them. xUnit builds a new instance for each test, so the
 * constructor and Dispose insert and delete these rows around every test.
 */
using System;
using Xunit;

namespace evtetia.Tests
{
    public class LoginAndStockTests : IDisposable
    {
        public LoginAndStockTests()
        {
            // The staff code is TNV00917; the login test finds it by its last four characters,
            // 0917.
            Api.Sql("INSERT INTO tbl_user VALUES (@p0, @p1, @p2, @p3)", "TNV00917", "picker", "secret", "Test Picker");
            Api.Sql("INSERT INTO tbl_pallet(PalletID, Code, PCS, ExistStatus, PenddingStatus) VALUES (@p0, @p1, 7, 1, 0)", "T900000001", "TL100");
            // Both rows share the truck and status and go in as TL-ORD1 then TL-ORD2; the list
            // test expects the second one first.
            Api.Sql("INSERT INTO showtruckload(Truck, ID_order, Status) VALUES (@p0, @p1, @p2), (@p0, @p3, @p2)", "T-TRUCK", "TL-ORD1", "LOADING", "TL-ORD2");
        }

        public void Dispose()
        {
            Api.Sql("DELETE FROM tbl_user WHERE Ma_NV = @p0", "TNV00917");
            Api.Sql("DELETE FROM tbl_pallet WHERE PalletID = @p0", "T900000001");
            Api.Sql("DELETE FROM showtruckload WHERE Truck = @p0", "T-TRUCK");
        }

        [Fact]
        public void Login_by_the_last_four_characters_of_the_staff_code()
        {
            var result = Api.Get("login/login_jalvotro?user=0917");

            Assert.Equal(1, (int)result["status"]);
            Assert.Equal("Test Picker", (string)result["Data"][0]["FullName"]);
        }

        [Fact]
        public void Login_with_an_unknown_code_answers_no_data()
        {
            var result = Api.Get("login/login_jalvotro?user=T404");

            // An unmatched code yields status 0 with an empty Data.
            Assert.Equal(0, (int)result["status"]);
            Assert.False(result["Data"].HasValues);
        }

        [Fact]
        public void Truck_list_shows_the_newest_route_first()
        {
            var result = Api.Get("showtruck/ShowTrucklist");

            Assert.Equal(1, (int)result["status"]);
            Assert.Equal("TL-ORD2", (string)result["Data"][0]["ID_order"]);
            Assert.Equal("TL-ORD1", (string)result["Data"][1]["ID_order"]);
        }

        [Fact]
        public void Pallet_check_finds_a_pallet_in_stock()
        {
            var result = Api.Get("unpack/SelectIntblPalletExistStatus?PalletID=T900000001");

            // A found pallet reports a cC of 1 along with its seeded code and 7 pieces, while an
            // unknown pallet gives a Total of 0.
            Assert.Equal(1, (int)result["Data"][0]["cC"]);
            Assert.Equal("TL100", (string)result["Data"][0]["Code"]);
            Assert.Equal(7, (int)result["Data"][0]["PCS"]);
            Assert.Equal(0, (int)Api.Get("unpack/SelectIntblPalletExistStatus?PalletID=T404")["Total"]);
        }
    }
}
