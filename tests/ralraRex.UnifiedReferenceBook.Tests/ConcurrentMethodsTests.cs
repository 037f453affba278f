/*
 * Checks that ConcurrentMethods.Add and TryGet hold the dictionary's own monitor while they read
 * it. The double asserts Monitor.IsEntered inside its explicit IDictionary ContainsKey; the inner
 * call binds to Dictionary's public method, so it does not recurse.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace ralraRex.UnifiedReferenceBook.Tests
{
    /// <summary>
    /// The shared dictionary helpers read the dictionary only under its lock.
    /// </summary>
    public class ConcurrentMethodsTests
    {
        private class LockedReadDictionary : Dictionary<int, int>, IDictionary<int, int>
        {
            bool IDictionary<int, int>.ContainsKey(int key)
            {
                Assert.True(Monitor.IsEntered(this));
                return ContainsKey(key);
            }
        }

        [Fact]
        public void AddAndTryGetReadUnderTheLock()
        {
            var dictionary = new LockedReadDictionary();
            // The value comes from the factory, so key 1 is stored as 2.
            ConcurrentMethods.Add(dictionary, 1, key => key + 1);
            int value;
            Assert.True(ConcurrentMethods.TryGet(dictionary, 1, out value));
            Assert.Equal(2, value);
        }
    }
}
