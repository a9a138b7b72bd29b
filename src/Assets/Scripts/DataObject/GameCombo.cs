/*
 * Describes one skill combo: an id, a name and description, two integer type codes and three
 * double values, kept in obscured types. serialize writes the base compressed flag, then these
 * fields in a fixed order, and deserialize reads the same order back; GameCharacter uses this to
 * nest each skill inside its own stream. copyFrom copies the combo fields from another GameCombo.
 */
using System;
using System.Text;
using System.IO;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    [Serializable()]
    public class GameCombo : AbstractContent
    {
        private ObscuredInt gameComboId = 0;
        /// <summary>
        /// Name and description start empty rather than null because putString throws when encoding
        /// null.
        /// </summary>
        private string gameComboName = string.Empty;
        private string gameComboDesc = string.Empty;
        private ObscuredInt gameComboType = 0;
        private ObscuredInt gameComboSubType = 0;
        private ObscuredDouble gameComboEffect = 0;
        private ObscuredDouble gameComboChance = 0;
        private ObscuredDouble gameComboConstant = 0;
        public GameCombo()
        {
        }
            
        public ObscuredInt getGameComboId(){
            return gameComboId;
        }
        public void setGameComboId(ObscuredInt value){
            gameComboId = value;
        }
        public string getGameComboName(){
            return gameComboName;
        }
        public void setGameComboName(string value){
            gameComboName = value;
        }
        public string getGameComboDesc(){
            return gameComboDesc;
        }
        public void setGameComboDesc(string value){
            gameComboDesc = value;
        }
        public ObscuredInt getGameComboType(){
            return gameComboType;
        }
        public void setGameComboType(ObscuredInt value){
            gameComboType = value;
        }
        public ObscuredInt getGameComboSubType(){
            return gameComboSubType;
        }
        public void setGameComboSubType(ObscuredInt value){
            gameComboSubType = value;
        }
        public ObscuredDouble getGameComboEffect(){
            return gameComboEffect;
        }
        public void setGameComboEffect(ObscuredDouble value){
            gameComboEffect = value;
        }
        public ObscuredDouble getGameComboChance(){
            return gameComboChance;
        }
        public void setGameComboChance(ObscuredDouble value){
            gameComboChance = value;
        }
        public ObscuredDouble getGameComboConstant(){
            return gameComboConstant;
        }
        public void setGameComboConstant(ObscuredDouble value){
            gameComboConstant = value;
        }

        /// <summary>
        /// With empty texts the payload is 45 bytes: 1 flag + 4 id + 4 + 4 length prefixes + 4 + 4
        /// type codes + 3 × 8 doubles. Each text adds its UTF-8 byte count, so the name "Fire" adds
        /// 4.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            // Keeps the compressed flag first, matching base.deserialize at the start of
            // deserialize.
            base.serialize(writer);

            writer.Write((int)gameComboId);
            putString(gameComboName, writer);
            putString (gameComboDesc, writer);
            writer.Write((int)gameComboType);
            writer.Write((int)gameComboSubType);
            writer.Write((double)gameComboEffect);
            writer.Write((double)gameComboChance);
            writer.Write((double)gameComboConstant);
        }

        /// <summary>
        /// Must read in serialize's order. When called from GameCharacter.deserialize it consumes
        /// exactly this combo's bytes, so any mismatch here shifts every field the character reads
        /// after it.
        /// </summary>
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            gameComboId = (ObscuredInt)reader.ReadInt32();

            // The count is in UTF-8 bytes, as putString wrote it. A negative count makes ReadBytes
            // throw, and a count beyond the stream end returns fewer bytes without error.
            ObscuredInt gameComboNameSize = (ObscuredInt) reader.ReadInt32();
            this.gameComboName = Encoding.UTF8.GetString(reader.ReadBytes(gameComboNameSize));

            ObscuredInt gameComboDescSize = (ObscuredInt)reader.ReadInt32();
            this.gameComboDesc = Encoding.UTF8.GetString(reader.ReadBytes(gameComboDescSize));

            gameComboType = (ObscuredInt)reader.ReadInt32();
            gameComboSubType = (ObscuredInt)reader.ReadInt32();
            gameComboEffect = (ObscuredDouble)reader.ReadDouble();
            gameComboChance = (ObscuredDouble)reader.ReadDouble();
            gameComboConstant = (ObscuredDouble)reader.ReadDouble();
        }

        /// <summary>
        /// Lets code holding only an IContent create a blank combo to fill.
        /// </summary>
        public override IContent NewInstance(){
            return new GameCombo();
        }

        /// <summary>
        /// Joins the fields with no separators, so name "Fire" followed by description "Hot"
        /// appears as "FireHot".
        /// </summary>
        public string toString(){
            string result = string.Empty;
            result += gameComboId;
            result += gameComboName;
            result += gameComboDesc;
            result += gameComboType;
            result += gameComboSubType;
            result += gameComboEffect;
            result += gameComboChance;
            result += gameComboConstant;
            return result;
        }

        /// <summary>
        /// Does nothing unless the argument is a GameCombo. It does not call base.copyFrom, so the
        /// Guid, ids and password are not copied.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is GameCombo) {
                GameCombo target = (GameCombo)copyTarget;
                gameComboId = target.getGameComboId();
                gameComboName = target.getGameComboName();
                gameComboDesc = target.getGameComboDesc();
                gameComboType = target.getGameComboType();
                gameComboSubType = target.getGameComboSubType();
                gameComboEffect = target.getGameComboEffect();
                gameComboChance = target.getGameComboChance();
                gameComboConstant = target.getGameComboConstant();
            }
        }
    }
}
