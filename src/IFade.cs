/*
 * Declares a fade contract: read its range, and update the mask cutout.
 */
using UnityEngine;

public interface IFade {
	void UpdateMaskCutout(float range);
	float Range { get; }
}
