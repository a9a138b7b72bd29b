// A building id and a count, for sorting the technology lists.
public class ItemTempData
{
    public int _id;
    public int _count;
}
