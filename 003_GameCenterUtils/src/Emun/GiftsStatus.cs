/*
 * Gift states with fixed integer values, starting at 1 rather than 0.
 */
namespace GameCenterUtils.Emun
{
    public enum GiftsStatus
    {
        Created = 1,
        Delivered = 2,
        Received = 3,
    }
}
