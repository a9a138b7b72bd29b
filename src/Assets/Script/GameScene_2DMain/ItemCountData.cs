// A res id and how many the player holds (storage list).
public class ItemCountData
{
    public int resID;
    public long count;

    public void Init(int _resID, long _count)
    {
        resID = _resID;
        count = _count;
    }
}
