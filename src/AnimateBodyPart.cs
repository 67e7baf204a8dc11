/// <summary>
/// Five animatable body parts; RightArm is value 0 and the default.
/// </summary>
public enum AnimateBodyPart {
    RightArm,
    LeftArm,
    FullBody,
    Head,
    Eyes
}
