/*
 * Request states; Any, value 0, is the fallback when User reads none.
 */
namespace GameCenterUtils.Models
{
	public enum RequestStatus
	{
		Any = 0,
		Sent = 1,
		Rejected = 2,
		Accepted = 3,
		Delivered = 4,
		Expired = 5
	}
}
