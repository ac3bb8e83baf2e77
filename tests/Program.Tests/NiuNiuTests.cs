using System.Collections.Generic;
using Xunit;

namespace Program.Tests
{
    public class NiuNiuTests
    {
        // card ids as NNShowNN.Change reads them: id % 13 is the rank, 0 = K; J, Q, K and 10 count 10
        [Theory]
        [InlineData(new[] { 1, 9, 13, 3, 4 }, 7)]     // A+9+K = 20, 3+4 = 牛七
        [InlineData(new[] { 2, 16, 18, 8, 6 }, 4)]    // 2+3+5 = 10, 8+6 = 14: 牛四
        [InlineData(new[] { 13, 26, 39, 12, 11 }, 10)] // all tens: 牛牛
        [InlineData(new[] { 1, 9, 10, 3, 7 }, 10)]    // 3+7 = 10: 牛牛
        [InlineData(new[] { 1, 14, 27, 40, 2 }, 0)]   // A A A A 2: 没牛
        [InlineData(new[] { -1, 2, 3, 5, 8 }, 0)]     // a card still face down
        public void NNCoreFindsTheNiu(int[] hand, int niu)
        {
            // One shared instance; i, j and k hold the ids picked by the last ClickNiu.
            NNCore core = NNCore.ins;
            Assert.Equal(niu, core.ClickNiu(new List<int>(hand)));
            // With no niu, i, j and k are not checked.
            if (niu == 0) return;
            // NNShowNN.DefaultShow lifts the cards with ids i, j, k: three cards of the hand making a multiple of ten
            Assert.Equal(3, new HashSet<int> { core.i, core.j, core.k }.Count);
            Assert.All(new[] { core.i, core.j, core.k }, id => Assert.Contains(id, hand));
            // Ranks 10, 11, 12 and 0 (K) count ten: id 13 gives 0, so 10; id 12 gives 10.
            int Point(int id) => id % 13 == 0 || id % 13 >= 10 ? 10 : id % 13;
            Assert.Equal(0, (Point(core.i) + Point(core.j) + Point(core.k)) % 10);
        }
    }
}
