/*
 * Plain data holder with public fields only and no logic: helicopter skin, model type, rank, team,
 * user identifiers, VIP flag and sticker id.
 */
namespace Assets.Resources.Objects.Helicopters.Scripts {

public class HelicopterInitialParameters
{
    public Skin		ModelSkin;
    public HelicopterModelType		ModelType;
    public Rank		Rank;
    public Team		Team;
    public int		UserOrderNumber;
    public string		UserName;
    public int		ProfileUserId;
    public string		FacebookUserId;
    public bool		HasVipStatus;
    public int		StickerId;
};

}
