using UnityEngine;

public class ChickenFactory : MonoBehaviour
{
    public static ChickenFactory Instance;

    // True while the jump-mode screen runs. DropCoinMgr stops dropping coins once it is false.
    public bool isStart = false;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
