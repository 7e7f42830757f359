/*
 * Client rocket visual that turns its tail toward the camera and sizes it by distance. Start ends
 * with BodyTransform pointing at the tail child, so Update and PrepareDeath act on the tail, while
 * BodyObject keeps the body child.
 */
using UnityEngine;

public class Rocket : ClientProjectileBase
{
    private const float MaxWidth = 0.5f;
    private const float MinWidth = 0.2f;
    private const float MaxDistance = 250f * 250f;

    private GameObject tailObject;
    private Vector3 tailScale;

    public override void Disable()
    {
        base.Disable();
        this.tailObject.active = false;
    }

    public override void Enable(Vector3 position, Vector3 forward)
    {
        base.Enable(position, forward);
        this.tailObject.active = true;
    }

    protected override void Start()
    {
        base.Start();
        this.BodyTransform = this.Transform.FindChild("body");
        this.BodyObject = this.BodyTransform.gameObject;
        this.BodyTransform = Transform.FindChild("tail");
        this.tailObject = BodyTransform.gameObject;
        this.tailScale = this.BodyTransform.localScale;
        this.BodyTransform.localScale = this.tailScale * MinWidth;
    }

    protected override void Update()
    {
        Vector3 rocketToCameraDirection = (this.CameraTransform.position - this.Transform.position).normalized;
        Vector3 newForward = Vector3.RotateTowards(this.Transform.forward, rocketToCameraDirection, Mathf.PI / 2.0f, 0.0f);

        // Points the tail's local up toward the camera direction, at most a quarter turn away from
        // the rocket's forward.
        BodyTransform.localRotation = Quaternion.LookRotation(Vector3.forward, newForward);

        float distance = (this.CameraTransform.position - this.Transform.position).sqrMagnitude;
        // Width grows with squared distance: at 125 units, 15625 / 62500 = 0.25 gives 0.2 + 0.25 *
        // 0.3 = 0.275, and from 250 units on it is 0.5.
        float multiplier = MinWidth + Mathf.Clamp01(distance / MaxDistance) * (MaxWidth - MinWidth);
        this.BodyTransform.localScale = this.tailScale * multiplier;
        base.Update();
    }

    protected override void PrepareDeath()
    {
        base.PrepareDeath();
        this.BodyTransform.localScale = this.tailScale * MinWidth;
    }
}
