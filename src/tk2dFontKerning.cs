/*
 * Serializable record of two integer fields and a float amount, all starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontKerning
{
  public int c0 = 0;
  public int c1 = 0;
  public float amount = 0.0f;

  public tk2dFontKerning () {}
}
