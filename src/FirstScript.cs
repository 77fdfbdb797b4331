/*
 * Disables vSync on Awake so the 20 FPS target frame rate applies; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstScript : MonoBehaviour
{
    void Awake()
    {
        // vSync無効（実行環境などによってはこれが必要）
        QualitySettings.vSyncCount = 0;
        // 20FPSに制限
        Application.targetFrameRate = 20;
    }
    void Start()
    {

    }
    void Update()
    {
    }
    
}
