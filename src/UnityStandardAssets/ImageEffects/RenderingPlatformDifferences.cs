/*
 * Declares option enums for the standard image effects: anti-aliasing modes, bloom blending, HDR
 * bloom, lens flare style and tweak mode. Some pin explicit values so stored integers keep their
 * meaning.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum AAMode
    {
        FXAA2,
        FXAA3Console,
        FXAA1PresetA,
        FXAA1PresetB,
        NFAA,
        SSAA,
        DLAA,
    }

    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }

    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }

    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}
