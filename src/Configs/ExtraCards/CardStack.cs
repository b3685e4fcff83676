/*
 * Records how many copies of one extra card type a stack holds, or that it is infinite. The two
 * typed constructors each set one of count or infinite and give the other its default.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public class CardStack
    {
        public ExtraCardType cardType;
        public bool infinite;
        public int count = 1;

        public CardStack()
        {
        }

        public CardStack(ExtraCardType cardType, int count = 1)
        {
            this.cardType = cardType;
            this.count = count;
            this.infinite = false;
        }

        public CardStack(ExtraCardType cardType, bool infinite)
        {
            this.cardType = cardType;
            this.count = 1;
            this.infinite = infinite;
        }

        /// <summary>
        /// Adds to count in place and returns the same instance so calls can be chained. A negative
        /// argument lowers the count, and infinite is left untouched.
        /// </summary>
        public CardStack IncreaseCount(int count = 1)
        {
            this.count += count;
            return this;
        }

        public string ToBasicString()
        {
            // Gives the enum's number, then count, then the flag, separated by spaces. For
            // example, type value 3 with count 2 and not infinite gives "3 2 False".
            return $"{(int) cardType} {count} {infinite}";
        }
    }
}
