/*
 * Keeps the number of purchases of a gift package in an ObscuredInt and stores it as one 32-bit
 * integer after the base content's own fields, so serialize and deserialize must keep the same
 * order.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // How many times a gift package was bought.
    [Serializable]
    public class UserGiftPackage : AbstractContent
    {
        private ObscuredInt buyed = 0;

        public ObscuredInt getBuyed()
        {
            return buyed;
        }
        public void setBuyed(ObscuredInt value)
        {
            buyed = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write((int)buyed);
        }
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            buyed = reader.ReadInt32();
        }
        /// <summary>
        /// Copies only when the source is another UserGiftPackage; any other content type leaves
        /// the count unchanged.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is UserGiftPackage)
            {
                buyed = ((UserGiftPackage)copyTarget).getBuyed();
            }
        }
    }
}
