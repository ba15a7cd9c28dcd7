using UnityEngine;
using DG.Tweening;

public class MarqueeGroupTest : MarqueeGroup
{

    // Start is called before the first frame update
    void Start()
    {

        // Reloads the marquee with argument 0 as soon as the test scene starts.
        ReloadMarquee(0);
    }

  
}
