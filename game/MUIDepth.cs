/*
 * Builds one depth value per Depths entry before NumDepths on first access, spaced evenly across
 * about ten units.
 */
using System.Collections.Generic;
using UnityEngine;

public class MUIDepth {
    public enum Depths
    {
        DialogDepth,
        LoadingScreenDepth,
        PopupDepth,
        ScreenDepth,
        NumDepths
    }

    private const float spacerSizeRatio = 5.0f / 100.0f;
    public const float spacerDepth = 0.5f;

    private const float singleElementSizeRatio = 1.0f / 1000.0f;
    public const float singleElementDepth = 0.010000001f;

    public static List<float> depths
    {
        get 
        {
            if (_depths == null) {
                _depths = new List<float>();
                int i;
                for (i = 0; i < (int)MUIDepth.Depths.NumDepths; i++) {
                    // With four entries, the value is (i+0.5)/4*1000*0.010000001, giving about
                    // 1.25, 3.75, 6.25 and 8.75.
                    _depths.Add((i + MUIDepth.spacerDepth) / (int)MUIDepth.Depths.NumDepths * 1000f * MUIDepth.singleElementDepth);
                }
            }
            return _depths;
        }
    }
    private static List<float> _depths;

}
