/// <summary>
/// Unity component whose constructor, Update and Main bodies are empty.
/// </summary>
public class CameraFollow : UnityEngine.MonoBehaviour
{
    public CameraFollow ()
    {
    }

    /// <summary>
    /// Unity calls Update once per frame while enabled.
    /// </summary>
    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
