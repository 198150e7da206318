// Stand-in for 2D Toolkit (tk2d): atlas, sprites, sprite animator and camera. Not tk2d's code: only what src/, example/ and tests/ call; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;

    public string SpriteName { get; private set; }

    public void SetSprite(string spriteName) { SpriteName = spriteName; }

    public void SetSprite(tk2dSpriteCollectionData collection, string spriteName)
    {
        Collection = collection;
        SetSprite(spriteName);
    }

    public void ForceCreateCollider()
    {
        if (GetComponent<MeshCollider>() == null)
            gameObject.AddComponent<MeshCollider>();
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClipName { get; private set; }

    public void Play(string clipName) { CurrentClipName = clipName; }
}

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance { get; private set; }
    public Vector2 NativeResolution;

    private void Awake() { Instance = this; }
}
