using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs B1-B11 from the hall: own info, mail, sign-in, gifts, shop, withdraw, inviter.</summary>
    public class HallJobsTests
    {
        const string Hall = "GameManager/Windows/HallUI(Clone)/", Shop = "GameManager/Windows/ShopUI(Clone)/";

        static JSONObject Json(string message) => new JSONObject(message);

        // ---- B7 ----
        [Fact]
        public void ShopOpensFromTheHallWithOwnGold()
        {
            using var game = Game.InHall("hall.json");
            Device.Click(Hall + "top/botton/shop");
            Assert.True(Game.Shows("ShopUI(Clone)/caichan/gold/Text \"5000\""), Device.Screen());
        }
    }
}
