// Other analytics events.
public enum UnityAnalyticsOtherDataType
{
    UserLevelUp = 0,
}
