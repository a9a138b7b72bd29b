// Resource ids of the tables (missions, rewards, costs). Below 2000 a resource itself;
// from 2000 a building (2000 + building id), from 6000 an item (6000 + item id),
// from 20000 a floor-box type, from 30000 a mission action.
public enum ResourceType
{
    Star = 0,
    Coins = 1,
    Gems = 2,
    IslandExp = 3,
    Civil = 4,
    Defence = 5,
    MaxPeople = 6,
    MaxDefence = 7,
    Food = 8,
    Wood = 9,
    Iron = 10,
    Time = 11,
    BuildingExp = 102,
    Building = 2000,
    Item = 6000,
    FloorBoxType = 20000,
    Action = 30000,
}
