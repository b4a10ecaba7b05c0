/*
 * Describes one card awarded after a battle: a character id, a percentage chance, coin and
 * experience amounts and a first-time flag. It converts to and from a binary stream in a fixed
 * 17-byte layout after the base content (four Int32 values and one Boolean byte), and BattleResult
 * stores it as the value type of its cardGained map.
 */
using System;
using System.IO;
using Tool;

namespace DataObject
{
    [Serializable]
    public class CardGift : AbstractContent
    {
        private int characterId;
        /// <summary>
        /// Only stored and carried; nothing in this class checks that it stays within 0 to 100.
        /// </summary>
        private int chanceInPercent;

        private int coins;
        private int expGain;

        // If this card is first time gain within this session, must control monster level = 1
        private bool isFirstTimeGain;

        public CardGift()
        : base()
        {
        }

        public int getCharacterId()
        {
            return characterId;
        }

        public void setCharacterId(int value)
        {
            characterId = value;
        }

        public int getChanceInPercent()
        {
            return chanceInPercent;
        }

        public void setChanceInPercent(int value)
        {
            chanceInPercent = value;
        }

        public int getCoins()
        {
            return coins;
        }

        public void setCoins(int value)
        {
            coins = value;
        }

        public int getExpGain()
        {
            return expGain;
        }

        public void setExpGain(int value)
        {
            expGain = value;
        }

        public bool getIsFirstTimeGain()
        {
            return isFirstTimeGain;
        }

        public void setIsFirstTimeGain(bool value)
        {
            isFirstTimeGain = value;
        }

        /// <summary>
        /// Order: characterId, chanceInPercent, coins and expGain as Int32, then isFirstTimeGain as
        /// one byte. Both deserialize overloads must read in this same order.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write(characterId);
            writer.Write(chanceInPercent);
            writer.Write(coins);
            writer.Write(expGain);
            writer.Write(isFirstTimeGain);
        }

        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            characterId = reader.ReadInt32();
            chanceInPercent = reader.ReadInt32();
            coins = reader.ReadInt32();
            expGain = reader.ReadInt32();
            isFirstTimeGain = reader.ReadBoolean();
        }

        public override void deserialize(BinaryReader2 reader)
        {
            base.deserialize(reader);
            characterId = reader.ReadInt32();
            chanceInPercent = reader.ReadInt32();
            coins = reader.ReadInt32();
            expGain = reader.ReadInt32();
            isFirstTimeGain = reader.ReadBoolean();
        }

        public override IContent NewInstance()
        {
            return new CardGift();
        }

    
		/// <summary>
		/// Concatenates the fields without separators. For example, characterId 7, chance 50, coins
		/// 100, expGain 20 and first-time true give "75010020True".
		/// </summary>
		public string toString() {
            String ret = String.Empty;

			ret += characterId ;
			ret += chanceInPercent ;
			ret += coins ;
			ret += expGain ;
			ret += isFirstTimeGain ;

			return ret;
        }

        /// <summary>
        /// Ignores any argument that is not a CardGift. All five fields are plain values, so the
        /// copy shares nothing with its source.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is CardGift)
            {
                CardGift cg = (CardGift)copyTarget;
                characterId = cg.getCharacterId();
                chanceInPercent = cg.getChanceInPercent();
                coins = cg.getCoins();
                expGain = cg.getExpGain();
                isFirstTimeGain = cg.getIsFirstTimeGain();
            }
        }
    }
}
