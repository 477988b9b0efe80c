using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the wave kinds. The ocean hands a kind its grid of vertices and uv to shape, then
/// drives it frame by frame and asks it for the water's height and slope where the player is.
/// </summary>
public abstract class WaveShapeSource : MonoBehaviour {

	public Vector3 size;
	public Vector2[] uv;
	public Vector3[] BaseT_vertices;
	public Vector3[] t_vertices;

	public float[] WaveYProcess;
	public int[] UpEdge;
	public float[] WaveFrontHeightScale;

	public Vector2[] BaseBigWaveHeight;
	public Vector3[] BaseBigWaveTagentDir;
	public float[] BaseBigWaveAngle;
	public int waveHeightIndex;

	/// <summary>
	/// The height and width of the wave's back, set by the scene (the BSQX kind sets its own height).
	/// </summary>
	public float xHeight;
	public float xWidth;

	public float EdgeMinX;
	public float EdgeMaxX;
	public float MaxXPos;
	public float outLineZ;
	public float minZPos;
	public float minXPos;
	public float outLineX;
	public float UnderWaterAimX;
	public float UnderWaterMaxX;
	public float UnderWaterMinX;

	/// <summary>
	/// The ocean's world position and transform, set by the ocean.
	/// </summary>
	public Vector3 OceanPos;
	public Transform oceanTransform;

	/// <summary>
	/// Where the last height was read: the row, the column and the fraction between columns.
	/// </summary>
	public int zIndex;
	public int xIndex;
	public float xScale;

	public List<ParticleSystem> waveDownParticles;

	public abstract void initWaveShape(Vector3[] _BaseT_vertices, Vector2[] _uv, Vector3 _size, int _g_width, int _g_height);

	protected abstract Vector3 FlushWaveProcessShape(int y, float WaveFlowHeadDownProcess, float WaveHeightProcess, bool shoudWaveHeighInit, float curXheight, float waveBackHeightScale = 1f, float heightScale = 1f);

	public abstract void updateWaveHeadFlow(float downProcss);

	public abstract void updateWaveMaxHeight();

	public abstract float getPlayerZAngle(float posZ);

	public abstract float getWaveHeightScale(float j, bool isShowLog = false);

	public abstract float getWaveXEdge(float _z);

	public abstract float getPlayerHeight(float x, float z);

	public abstract float getRealPlayerHeight(float _x, float _z, bool isBack = false);

	/// <summary>
	/// A kind that doesn't stand up is standing from the start.
	/// </summary>
	public virtual void updateWaveStandUp(float process){
	}

	public virtual float getWaveHeadOffsetDis(){
		return 0f;
	}

	public virtual int getCurHeightZIndex(){
		return zIndex;
	}

	public virtual int getCurHeightXIndex(){
		return xIndex;
	}

	public virtual float getCurHeightXScale(){
		return xScale;
	}
}
