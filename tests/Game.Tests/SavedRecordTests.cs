using System.IO;
using DataObject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedRecordTests
{
    [Fact]
    public void UserAttributesSurviveSerializeAndDeserialize()
    {
        UserAttributes saved = new UserAttributes();
        saved.setTypeID(7);
        saved.setLevel(3);
        MemoryStream stream = new MemoryStream();
        saved.serialize(new BinaryWriter(stream));
        stream.Position = 0;
        UserAttributes loaded = new UserAttributes();
        loaded.deserialize(new BinaryReader(stream));
        Assert.Equal(7, (int)loaded.getTypeID());
        Assert.Equal(3, (int)loaded.getLevel());
    }
}
