// Stand-ins for the renderer's QualityManager and CommonCamera, which are not rebuilt: Boot leaves
// both null, as their callers allow.
public class QualityManager
{
    public void UpdateQuality() { }
}

public class CommonCamera
{
    public void DeactivatePseudoFog() { }
}
