/*
 * Declares serializable enums that name the choices for presets, bloom, depth-of-field samples,
 * sample counts, ambient obscurance blur, aberration, tonemapping and noise.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;

namespace Prism.Utils
{
    #region Enums
    [Serializable]
    public enum PrismPresetType
    {
        Full, Bloom, Fog, DepthOfField, ChromaticAberration, Vignette, Noise, Tonemap, Exposure, ColorCorrection, Nightvision, Gamma, AmbientObscurance, Godrays
    }

    [Serializable]
    public enum BloomType
    {
        Simple, HDR
    }

    [Serializable]
    public enum DoFSamples
    {
        Low, Medium
    }


    [Serializable]
    public enum SampleCount
    {
        /// <summary>
        /// Members carry explicit values, so an int cast yields 3, 6 or 10 rather than 0, 1 or 2.
        /// </summary>
        Low = 3, Medium = 6, High = 10
    }

    [Serializable]
    public enum AOBlurType
    {
        /// <summary>
        /// Numbering starts at 1, so an int cast gives 1 for Fast and 2 for Wide.
        /// </summary>
        Fast = 1,
        Wide = 2
    }

    [Serializable]
    public enum AberrationType
    {
        Vignette, Vertical
    }

    [Serializable]
    public enum TonemapType
    {
        Filmic, RomB, ACES
    }
    

    [Serializable]
    public enum NoiseType
    {
        RandomNoise, RandomTimeNoise, GradientNoise
    }

    #endregion
}
