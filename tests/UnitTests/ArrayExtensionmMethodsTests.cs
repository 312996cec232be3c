/*
 * Tests the Copy array extension: it returns a slice that begins at a start index and has a given
 * length. A start outside the array throws ArgumentOutOfRangeException, and a length that is not
 * positive or runs past the end throws ArgumentException.
 */
using System;
using RalnoTix;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// ArrayExtensionmMethodsクラスのテストを表します。
    /// </summary>
    public class ArrayExtensionmMethodsTests
    {
        [Fact]
        public void Copy_ReturnsSliceFromStartOfLength()
        {
            // Start 2 with length 3 on five elements takes indexes 2 to 4, which gives 3, 4, 5.
            Assert.Equal(new[] { 3, 4, 5 }, new[] { 1, 2, 3, 4, 5 }.Copy(2, 3));
        }

        [Theory]
        [InlineData(5, -1, 1)]
        [InlineData(5, 5, 1)]
        [InlineData(0, 0, 0)]
        public void Copy_StartOutsideArray_ThrowsArgumentOutOfRange(int size, int start, int length)
        {
            // An empty array has no valid start, so even start 0 with length 0 fails.
            Assert.Throws<ArgumentOutOfRangeException>(() => new int[size].Copy(start, length));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(4)]
        public void Copy_LengthNotPositiveOrPastEnd_ThrowsArgumentException(int length)
        {
            // Only three elements remain from index 2, so length 4 overruns, and length 0 is
            // rejected as not positive; Assert.Throws requires exactly ArgumentException here, not
            // a subclass.
            Assert.Throws<ArgumentException>(() => new int[5].Copy(2, length));
        }
    }
}
