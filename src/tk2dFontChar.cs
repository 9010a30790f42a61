using UnityEngine;

[System.Serializable]
public class tk2dFontChar {
  // Bounds
  public Vector3 p0, p1;

  // Texture UVs
  public Vector3 uv0, uv1;
  public bool flipped;
  
  // Gradient UVs
  public Vector2[] gradientUv;

  // Advance, for laying out text
  public float advance = 0.0f;

  // Channel packing data
  public int channel = 0;
  /// <summary>
  /// Parameterless constructor lets the serializer create instances.
  /// </summary>
  public tk2dFontChar() {}
}
