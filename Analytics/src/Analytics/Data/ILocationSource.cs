namespace Analytics.Data
{
    public interface ILocationSource
    {
        LocationData GetLastLocation();
    }
}
