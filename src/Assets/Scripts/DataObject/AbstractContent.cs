/*
 * Base for content objects that serialize to a binary stream. It holds connection data (a Guid
 * plus topic, event and command ids) and an encryption password. serialize writes only a one-byte
 * compressed flag; the id header goes out through the separate serializeHeader call. Subclasses
 * call the base serialize and deserialize first, so the flag always leads their payload, and
 * override NewInstance to create empty objects of their own type.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject
{
    [Serializable()]
    public class AbstractContent : IContent
    {
        private Guid uuid;
        private long topicId;
        private long eventId;
        private int commandId;
        /// <summary>
        /// Only this flag travels with serialize and deserialize; copyConnection and copyFrom leave
        /// it unchanged.
        /// </summary>
        private bool compressed = false;

        private string passwordForEncryption = null;

        public AbstractContent()
        {

        }

        public virtual void serialize(BinaryWriter writer)
        {
            writer.Write(compressed);
        }

        /// <summary>
        /// Writes 20 bytes: topic (8), event (8) and command id (4). The Guid is not written, and
        /// serialize does not call this.
        /// </summary>
        public void serializeHeader(BinaryWriter writer)
        {
            writer.Write(topicId);
            writer.Write(eventId);
            writer.Write(commandId);
        }

        public virtual void deserialize(BinaryReader2 reader)
        {
            this.compressed = reader.ReadBoolean();
        }

        public virtual void deserialize(BinaryReader reader)
        {
            this.compressed = reader.ReadBoolean();
        }

        /// <summary>
        /// Copies the connection fields first, then the password.
        /// </summary>
        public virtual void copyFrom(IContent content)
        {
            copyConnection(content);
            passwordForEncryption = content.getPassword();
        }

        public virtual void copyConnection(IContent content)
        {
            uuid = content.getUUID();
            topicId = content.getTopicId();
            eventId = content.getEventId();
            commandId = content.getCommandId();
        }

        public int getMaxDataSize() {
            return 0;
        }

        public string getPassword(){
            return passwordForEncryption;
        }

        public Guid getUUID() {
            return this.uuid;
        }

        public void setUUID(Guid value) {
            this.uuid = value;
        }

        public long getTopicId() {
            return topicId;
        }

        public void setTopic(long topic) {
            this.topicId = topic;
        }

        public long getEventId() {
            return this.eventId;
        }

        public void setEventId(long value) {
            this.eventId = value;
        }

        public int getCommandId() {
            return this.commandId;
        }

        public void setCommandId(int value) {
            this.commandId = value;
        }

        public void putString (string value, BinaryWriter writer){
            // The prefix is the UTF-8 byte count, not the character count, so "é" gives prefix 2.
            // An empty string writes prefix 0 and no bytes, and a null value throws when encoded.
            byte[] textArray =  System.Text.Encoding.UTF8.GetBytes(value);
            writer.Write(textArray.Length);
            writer.Write (textArray);
        }

        public virtual IContent NewInstance() {
            // Returns null here; subclasses return a fresh instance of their own type.
            return null;
        }
    }
}
