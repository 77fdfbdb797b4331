using UnityEngine;

namespace analytics
{
    /// <summary>
    /// An empty behaviour: both Unity callbacks do nothing, so attaching it has no effect.
    /// </summary>
    public class AnalyticsTracker : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
        }
    }
}
