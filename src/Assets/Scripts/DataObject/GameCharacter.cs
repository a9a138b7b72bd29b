/*
 * Holds one character's names, level, combat stats, upgrade costs and a map of GameCombo skills,
 * with most numbers kept as ObscuredInt or ObscuredDouble. serialize writes the base compressed
 * flag, then every field in one fixed order, nesting each skill's own GameCombo payload.
 * deserialize must read exactly that order, so a field added or moved in one method has to change
 * the same way in the other. copyFrom makes a deep copy of another character, building new
 * GameCombo objects for its skills.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    [Serializable()]
    public class GameCharacter : AbstractContent
    {
        /// <summary>
        /// uniqueId and timeCollected are plain longs, unlike the obscured stat fields, and are
        /// written as 8-byte values.
        /// </summary>
        private long uniqueId;
        private ObscuredInt characterId = 0;
        /// <summary>
        /// The three name strings start empty rather than null. serialize encodes them through
        /// putString, which throws on null, so a null passed to a name setter makes serialize fail.
        /// </summary>
        private string characterDisplayName = string.Empty;
        private string characterFirstName = string.Empty;
        private string characterLastName = string.Empty;
        private long timeCollected = 0;

        /// <summary>
        /// Level defaults to 1; every other number starts at 0.
        /// </summary>
        private ObscuredInt level = 1;
        private ObscuredInt cardRank = 0;
        
        private ObscuredDouble hp = 0;
        private ObscuredDouble attack = 0;
        private ObscuredDouble attackGrowthRate = 0;
        private ObscuredDouble finalAttackValue = 0;
        private ObscuredDouble baseCost = 0;
        private ObscuredDouble costGrowthRate = 0;
        private ObscuredInt jobClassType = 0;
        private ObscuredInt elementType = 0;

        private ObscuredInt extraSlot1 = 0;
        private ObscuredInt extraSlot2 = 0;

        private ObscuredDouble speed = 0;


        /// <summary>
        /// Keyed by an int id, each value a full GameCombo. serialize writes entries in the
        /// dictionary's enumeration order, and deserialize rebuilds them with Add.
        /// </summary>
        private Dictionary<ObscuredInt, GameCombo> skillMap = new Dictionary<ObscuredInt, GameCombo>();

        private ObscuredInt overLimit = 0;
        private ObscuredDouble costOfNextLevel = 0;
        private ObscuredDouble costOfNextLevelExpo = 0;
        private ObscuredDouble costOfNext10Level = 0;
        private ObscuredDouble costOfNext10LevelExpo = 0;
        private ObscuredDouble costOfNext100Level = 0;
        private ObscuredDouble costOfNext100LevelExpo = 0;
        private ObscuredInt costOfDiamond = 0;
        private ObscuredDouble nextLevelAddValue = 0;
        private ObscuredDouble nextLevelAddValueExpo = 0;
        public GameCharacter()
        {
        }

        public long getUniqueId(){
            return uniqueId;
        }
        public void setUniqueId(long value){
            uniqueId = value;
        }
        public ObscuredInt getCharacterId(){
            return characterId;
        }
        public void setCharacterId(ObscuredInt value){
            characterId = value;
        }
        public string getCharacterDisplayName(){
            return characterDisplayName;
        }
        public void setCharacterDisplayName(string value){
            characterDisplayName = value;
        }
        public string getCharacterFirstName(){
            return characterFirstName;
        }
        public void setCharacterFirstName(string value){
            characterFirstName = value;
        }
        public string getCharacterLastName(){
            return characterLastName;
        }
        public void setCharacterLastName(string value){
            characterLastName = value;
        }
        public long getTimeCollected(){
            return timeCollected;
        }
        public void setTimeCollected(long value){
            timeCollected = value;
        }
        public ObscuredInt getLevel(){
            return level;
        }
        public void setLevel(ObscuredInt value){
            level = value;
        }
        public ObscuredInt getCardRank(){
            return cardRank;
        }
        public void setCardRank(ObscuredInt value){
            cardRank = value;
        }
        public ObscuredDouble getHp(){
            return hp;
        }
        public void setHp(ObscuredDouble value){
            hp = value;
        }
        public ObscuredDouble getAttack(){
            return attack;
        }
        public void setAttack(ObscuredDouble value){
            attack = value;
        }
        public ObscuredDouble getAttackGrowthRate(){
            return attackGrowthRate;
        }
        public void setAttackGrowthRate(ObscuredDouble value){
            attackGrowthRate = value;
        }
        public ObscuredDouble getFinalAttackValue(){
            return finalAttackValue;
        }
        public void setFinalAttackValue(ObscuredDouble value){
            finalAttackValue = value;
        }
        public ObscuredDouble getBaseCost(){
            return baseCost;
        }
        public void setBaseCost(ObscuredDouble value){
            baseCost = value;
        }
        public ObscuredDouble getCostGrowthRate(){
            return costGrowthRate;
        }
        public void setCostGrowthRate(ObscuredDouble value){
            costGrowthRate = value;
        }
        public ObscuredInt getJobClassType(){
            return jobClassType;
        }
        public void setJobClassType(ObscuredInt value){
            jobClassType = value;
        }
        public ObscuredInt getElementType(){
            return elementType;
        }
        public void setElementType(ObscuredInt value){
            elementType = value;
        }
        public ObscuredInt getExtraSlot1(){
            return extraSlot1;
        }
        public void setExtraSlot1(ObscuredInt value){
            extraSlot1 = value;
        }
        public ObscuredInt getExtraSlot2(){
            return extraSlot2;
        }
        public void setExtraSlot2(ObscuredInt value){
            extraSlot2 = value;
        }
        public ObscuredDouble getSpeed(){
            return speed;
        }
        public void setSpeed(ObscuredDouble value){
            speed = value;
        }
        /// <summary>
        /// Returns the live dictionary, so callers that add or remove entries change what serialize
        /// writes.
        /// </summary>
        public Dictionary<ObscuredInt, GameCombo> getSkillMap(){
            return skillMap;
        }
        /// <summary>
        /// Stores the given reference without copying. A null map makes serialize throw on Count
        /// and deserialize throw on Clear.
        /// </summary>
        public void setSkillMap(Dictionary<ObscuredInt, GameCombo> value){
            skillMap = value;
        }
        public ObscuredInt getOverLimit(){
            return overLimit;
        }
        public void setOverLimit(ObscuredInt value){
            overLimit = value;
        }
        public ObscuredDouble getCostOfNextLevel(){
            return costOfNextLevel;
        }
        public void setCostOfNextLevel(ObscuredDouble value){
            costOfNextLevel = value;
        }
        public ObscuredDouble getCostOfNextLevelExpo(){
            return costOfNextLevelExpo;
        }
        public void setCostOfNextLevelExpo(ObscuredDouble value){
            costOfNextLevelExpo = value;
        }
        public ObscuredDouble getCostOfNext10Level(){
            return costOfNext10Level;
        }
        public void setCostOfNext10Level(ObscuredDouble value){
            costOfNext10Level = value;
        }
        public ObscuredDouble getCostOfNext10LevelExpo(){
            return costOfNext10LevelExpo;
        }
        public void setCostOfNext10LevelExpo(ObscuredDouble value){
            costOfNext10LevelExpo = value;
        }
        public ObscuredDouble getCostOfNext100Level(){
            return costOfNext100Level;
        }
        public void setCostOfNext100Level(ObscuredDouble value){
            costOfNext100Level = value;
        }
        public ObscuredDouble getCostOfNext100LevelExpo(){
            return costOfNext100LevelExpo;
        }
        public void setCostOfNext100LevelExpo(ObscuredDouble value){
            costOfNext100LevelExpo = value;
        }
        public ObscuredInt getCostOfDiamond(){
            return costOfDiamond;
        }
        public void setCostOfDiamond(ObscuredInt value){
            costOfDiamond = value;
        }
        public ObscuredDouble getNextLevelAddValue(){
            return nextLevelAddValue;
        }
        public void setNextLevelAddValue(ObscuredDouble value){
            nextLevelAddValue = value;
        }
        public ObscuredDouble getNextLevelAddValueExpo(){
            return nextLevelAddValueExpo;
        }
        public void setNextLevelAddValueExpo(ObscuredDouble value){
            nextLevelAddValueExpo = value;
        }


        /// <summary>
        /// After the compressed flag the layout is: uniqueId, characterId, three length-prefixed
        /// names, timeCollected, level, cardRank, six doubles, four ints, speed, then the skill
        /// count with its key and combo pairs. It ends with overLimit, six cost doubles,
        /// costOfDiamond and two add-value doubles. With empty names and no skills that is 189
        /// bytes: 1 + 8 + 4 + 3×4 + 8 + 2×4 + 6×8 + 4×4 + 8 + 4 + 4 + 6×8 + 4 + 2×8.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            // Must come first so the one-byte compressed flag precedes the character fields,
            // matching base.deserialize at the start of deserialize.
            base.serialize(writer);

            writer.Write(uniqueId);
            // Each cast turns the obscured value into a plain int or double, so writer.Write picks
            // the 4-byte int or 8-byte double overload.
            writer.Write((int)characterId);

            putString (characterDisplayName, writer);
            putString (characterFirstName, writer);
            putString (characterLastName, writer);

            writer.Write(timeCollected);
            writer.Write((int)level);
            writer.Write((int)cardRank);
            writer.Write((double)hp);
            writer.Write((double)attack);
            writer.Write((double)attackGrowthRate);
            writer.Write((double)finalAttackValue);
            writer.Write((double)baseCost);
            writer.Write((double)costGrowthRate);
            writer.Write((int)jobClassType);
            writer.Write((int)elementType);
            writer.Write((int)extraSlot1);
            writer.Write((int)extraSlot2);
            writer.Write((double)speed);
            // The count comes before the entries so deserialize knows how many pairs to read. Each
            // entry is a 4-byte key followed by the combo's own payload, which is at least 45
            // bytes when its texts are empty.
            writer.Write(skillMap.Count);
            foreach (KeyValuePair<ObscuredInt, GameCombo> entry in skillMap)
            {
                writer.Write((int)entry.Key);
                // A null combo value in the map throws here.
                entry.Value.serialize(writer);
            }
            writer.Write((int)overLimit);
            writer.Write((double)costOfNextLevel);
            writer.Write((double)costOfNextLevelExpo);
            writer.Write((double)costOfNext10Level);
            writer.Write((double)costOfNext10LevelExpo);
            writer.Write((double)costOfNext100Level);
            writer.Write((double)costOfNext100LevelExpo);
            writer.Write((int)costOfDiamond);
            writer.Write((double)nextLevelAddValue);
            writer.Write((double)nextLevelAddValueExpo);
        }

        /// <summary>
        /// Reads fields in exactly the order serialize wrote them and assigns each one as it goes.
        /// A truncated stream throws at the next integer or double read, leaving the fields read so
        /// far already changed. A BinaryReader2 passed here still uses its overridden integer reads
        /// through virtual dispatch.
        /// </summary>
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);

            uniqueId = reader.ReadInt64();
            characterId = (ObscuredInt)reader.ReadInt32();

            // Each name is an int byte count followed by that many UTF-8 bytes, as putString wrote
            // it. A negative count makes ReadBytes throw, and a count past the stream end yields a
            // shorter string without error.
            ObscuredInt characterDisplayNameSize = (ObscuredInt)reader.ReadInt32();
            this.characterDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(characterDisplayNameSize));

            ObscuredInt characterFirstNameSize = (ObscuredInt)reader.ReadInt32();
            this.characterFirstName = Encoding.UTF8.GetString(reader.ReadBytes(characterFirstNameSize));

            ObscuredInt characterLastNameSize = (ObscuredInt)reader.ReadInt32();
            this.characterLastName = Encoding.UTF8.GetString(reader.ReadBytes(characterLastNameSize));

            timeCollected = reader.ReadInt64();

            level = (ObscuredInt)reader.ReadInt32();
            cardRank = (ObscuredInt)reader.ReadInt32();
            // Doubles are read by the base BinaryReader even through BinaryReader2, which
            // overrides only the integer reads.
            hp = (ObscuredDouble)reader.ReadDouble();
            attack = (ObscuredDouble)reader.ReadDouble();
            attackGrowthRate = (ObscuredDouble)reader.ReadDouble();
            finalAttackValue = (ObscuredDouble)reader.ReadDouble();
            baseCost = (ObscuredDouble)reader.ReadDouble();
            costGrowthRate = (ObscuredDouble)reader.ReadDouble();
            jobClassType = (ObscuredInt)reader.ReadInt32();
            elementType = (ObscuredInt)reader.ReadInt32();
            extraSlot1 = (ObscuredInt)reader.ReadInt32();
            extraSlot2 = (ObscuredInt)reader.ReadInt32();
            speed = (ObscuredDouble)reader.ReadDouble();

            ObscuredInt skillMapSize = (ObscuredInt)reader.ReadInt32();
            // Clearing first makes a repeated deserialize replace the skills instead of adding to
            // them. A key that appears twice in the stream makes Add throw.
            skillMap.Clear();
            // A zero or negative count reads no entries.
            for (ObscuredInt i = 0; i < skillMapSize; i++)
            {
                ObscuredInt mapKey = (ObscuredInt)reader.ReadInt32();
                // Each combo reads its own compressed flag and fields from the same reader,
                // leaving the position right after that combo for the next key.
                GameCombo mapValue = new GameCombo();
                mapValue.deserialize(reader);
                skillMap.Add(mapKey, mapValue);
            }

            overLimit = (ObscuredInt)reader.ReadInt32();
            costOfNextLevel = (ObscuredDouble)reader.ReadDouble();
            costOfNextLevelExpo = (ObscuredDouble)reader.ReadDouble();
            costOfNext10Level = (ObscuredDouble)reader.ReadDouble();
            costOfNext10LevelExpo = (ObscuredDouble)reader.ReadDouble();
            costOfNext100Level = (ObscuredDouble)reader.ReadDouble();
            costOfNext100LevelExpo = (ObscuredDouble)reader.ReadDouble();
            costOfDiamond = (ObscuredInt)reader.ReadInt32();
            nextLevelAddValue = (ObscuredDouble)reader.ReadDouble();
            nextLevelAddValueExpo = (ObscuredDouble)reader.ReadDouble();
        }

        /// <summary>
        /// Lets callers holding only an IContent get a blank GameCharacter to deserialize or copy
        /// into.
        /// </summary>
        public override IContent NewInstance(){
            return new GameCharacter();
        }

        /// <summary>
        /// Appends the scalar fields in field order with no separators, so display name "Red" and
        /// first name "Fox" appear as "RedFox". The skill map is left out.
        /// </summary>
        public string toString(){
            string result = string.Empty;

            result += uniqueId;
            result += characterId;
            result += characterDisplayName;
            result += characterFirstName;
            result += characterLastName;
            result += timeCollected;
            result += level;
            result += cardRank;
            result += hp;
            result += attack;
            result += attackGrowthRate;
            result += finalAttackValue;
            result += baseCost;
            result += costGrowthRate;
            result += jobClassType;
            result += elementType;
            result += extraSlot1;
            result += extraSlot2;
            result += speed;
            result += overLimit;
            result += costOfNextLevel;
            result += costOfNextLevelExpo;
            result += costOfNext10Level;
            result += costOfNext10LevelExpo;
            result += costOfNext100Level;
            result += costOfNext100LevelExpo;
            result += costOfDiamond;
            result += nextLevelAddValue;
            result += nextLevelAddValueExpo;

            return result;
        }

        /// <summary>
        /// Does nothing unless the argument is a GameCharacter. It does not call base.copyFrom, so
        /// this object's Guid, topic, event, command id and password stay as they were.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            
            if (copyTarget is GameCharacter) {
                GameCharacter target = (GameCharacter)copyTarget;
                uniqueId = target.getUniqueId();
                characterId = target.getCharacterId();
                characterDisplayName = target.getCharacterDisplayName();
                characterFirstName = target.getCharacterFirstName();
                characterLastName = target.getCharacterLastName();
                timeCollected = target.getTimeCollected();
                level = target.getLevel();
                cardRank = target.getCardRank();
                hp = target.getHp();;
                attack = target.getAttack();
                attackGrowthRate = target.getAttackGrowthRate();
                finalAttackValue = target.getFinalAttackValue();
                baseCost = target.getBaseCost();;
                costGrowthRate = target.getCostGrowthRate();
                jobClassType = target.getJobClassType();
                elementType = target.getElementType();;
                extraSlot1 = target.getExtraSlot1();
                extraSlot2 = target.getExtraSlot2();
                speed = target.getSpeed();

                // Builds a new dictionary of new GameCombo objects instead of sharing the
                // target's, so later edits to either character's skills do not reach the other.
                // The copies get only the combo fields, not the combos' connection data.
                Dictionary<ObscuredInt, GameCombo> skills = target.getSkillMap();
                skillMap = new Dictionary<ObscuredInt, GameCombo>();
                foreach (var e in skills)
                {
                    GameCombo gameCombo = new GameCombo();
                    gameCombo.copyFrom(e.Value);
                    skillMap.Add(e.Key, gameCombo);
                }
                overLimit = target.getOverLimit();;
                costOfNextLevel = target.getCostOfNextLevel();
                costOfNextLevelExpo = target.getCostOfNextLevelExpo();
                costOfNext10Level = target.getCostOfNext10Level();
                costOfNext10LevelExpo = target.getCostOfNext10LevelExpo();;
                costOfNext100Level = target.getCostOfNext100Level();
                costOfNext100LevelExpo = target.getCostOfNext100LevelExpo();
                costOfDiamond = target.getCostOfDiamond();
                nextLevelAddValue = target.getNextLevelAddValue();
                nextLevelAddValueExpo = target.getNextLevelAddValueExpo();
            }
        }
    }
}
