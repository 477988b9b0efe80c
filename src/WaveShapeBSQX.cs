/*
 * Animates a breaking-wave surface on a grid of g_width columns by g_height rows. Each row's
 * cross-section comes from a back Bezier curve and a front Bezier curve, whose control points are
 * blended between flat, standing and fallen tables. initWaveShape lays out the grid with stretched
 * row spacing, precomputes per-row height scales and draws the wave at stand-up progress 0.
 * updateWaveStandUp then raises the wave, and updateWaveHeadFlow runs a timed two-phase state
 * machine that sets each row's fall progress in WaveYProcess and redraws the row through
 * FlushWaveProcessShape. updateWaveMaxHeight lifts a time-varying crest into t_vertices, and
 * getRealPlayerHeight samples t_vertices bilinearly to give the surface height at a world x, z.
 */
using System;
using UnityEngine;

public class WaveShapeBSQX : WaveShapeSource
{
	/// <summary>
	/// Working control points, refilled from the tables each time a row is drawn; frontP has five
	/// points and backP has four.
	/// </summary>
	private Vector3[] frontP;
	private Vector3[] backP;
	private Vector3[] topP;
	/// <summary>
	/// Last stand-up progress, which updateWaveMaxHeight reuses so that the crest lift grows with
	/// its square.
	/// </summary>
	private float curStandUpProcess;
	/// <summary>
	/// The _start sets hold the flat shape (every y is 0) reached at stand-up progress 0, fp and bp
	/// hold the standing shape reached at 1, and the _end sets hold the fallen shape reached at
	/// flow-down progress 1.
	/// </summary>
	private Vector3[] fP_start;
	private Vector3[] bp_start;
	private Vector3[] fp;
	private Vector3[] fp_end;
	private Vector3[] bp;
	private Vector3[] bp_end;
	private Vector3 tp;
	/// <summary>
	/// World size of one grid step: x per column, raw y, z per row.
	/// </summary>
	private Vector3 sizeScale;
	private int g_height;
	private int g_width;
	/// <summary>
	/// Fractions of the half-width that bound the crest arc columns in dynamicWaveStandUp.
	/// </summary>
	private float fpProcess = 0.95f;
	private float bpProcess = 0.3f;
	public float waveHeadDownLenth = 11f;
	public int g_height_front = 120;
	public float y_pos = 40f;
	private bool shoudWaveHeighInit = true;
	public float WaveFlowDownTime = 0.8f;
	public float WaveFlowDownSecondStepTime = 0.8f;
	public float waveMaxHeightFactor = 3f;
	public float waveMaxHeightXFactor = 0.035f;
	private float waveMaxHeightMoveSpeed = 1f;
	private float[] waveMaxHeight;
	private float[] WaveBackHeightScale;
	public float flowDownShapeDistanceScale = 1.7f;
	public float flowDownShapeStartScale = 0.75f;
	public float flowDownShapeP1Scale = 1.2f;
	/// <summary>
	/// x is the row distance the head travels, y is the head-down length and z is the Time.time
	/// when the flow started.
	/// </summary>
	private Vector3 curWaveState;
	private float curWaveStateMaxX;
	private float curWaveHeadOffset = 24f;
	/// <summary>
	/// 0 is idle, 1 is the first flow-down phase and 2 is the second phase.
	/// </summary>
	public int waveMovingState;
	private float deltaTime;
	private float waveHeadOffset;
	public float recoverSpeedDamp = 8f;
	/// <summary>
	/// When isFlowOnce is set, finishing phase 2 sets isNoFlow, which halts updateWaveHeadFlow
	/// until updateWaveStandUp clears it.
	/// </summary>
	private bool isFlowOnce = true;
	private bool isNoFlow;
	private bool isHeadFrontDonwOk;
	private int curMaxFlowDownHeadLenth;
	public int y_TopHight_Lenth = 60;
	/// <summary>
	/// Row where the height fade starts; it keeps this sentinel value until initWaveHeightScaleInfo
	/// first runs.
	/// </summary>
	private float curMaxForwardLenth = -1000000f;
	private bool isInitedHeightScale;
	public float stretchWaveWidthScale = 2f;
	public float stretchWaveFrontScale = 10f;
	public float waveHeightMoveOffset;
	private float WaveHeightScaleA;
	public float lenth;
	private const float maxZAngle = 3f;
	private float maxHeightBackXOffset = -7.5f;
	private float maxHeightfrontXOffset = 1.8f;
	private Vector2 FlowDownShaperP0;
	private Vector2 FlowDownShaperP1;
	private Vector2 FlowDownShaperP2;
	/// <summary>
	/// Draws row y at fall progress process by blending standing points toward fallen ones, with
	/// gravity on every front point and on the first back point only. Back-curve columns come first
	/// with t running down to 0, then front-curve columns; for g_width 10, columns 0..4 take back t
	/// 0.8..0 and columns 5..9 take front t 0.8..0. Curve z becomes vertex x, curve y times
	/// heightScale becomes vertex y, and vertex z is kept from the base grid. Returns the vertex at
	/// column half.
	/// </summary>
	private Vector3 dynamicDraw(int y, float process, float heightScale)
	{
		for (int i = 0; i < fp.Length; i++)
		{
			frontP[i] = getPosState(fp[i], fp_end[i], process, true);
		}
		for (int j = 0; j < bp.Length; j++)
		{
			backP[j] = getPosState(bp[j], bp_end[j], process, j == 0);
		}
		Vector3 vertex = Vector3.zero;
		Vector3 curvePos = Vector3.zero;
		for (int k = g_width - 1, half = g_width / 2; k >= half; k--)
		{
			int index = y * g_width + g_width - 1 - k;
			vertex = this.BaseT_vertices[index];
			float t = (k - half) * 1f / (g_width / 2f);
			curvePos = this.getBezier(backP, t);
			vertex.x = curvePos.z;
			vertex.y = curvePos.y * heightScale;
			this.t_vertices[index] = vertex;
		}
		for (int l = g_width / 2 - 1; l >= 0; l--)
		{
			int index = y * g_width + g_width - 1 - l;
			vertex = this.BaseT_vertices[index];
			float t = l * 1f * (2f / g_width);
			curvePos = this.getBezier(frontP, t);
			vertex.x = curvePos.z;
			vertex.y = curvePos.y * heightScale;
			this.t_vertices[index] = vertex;
		}
		return this.t_vertices[y * g_width + g_width / 2];
	}
	/// <summary>
	/// Runs once: it walks the standing curves with the same column order and t values as the
	/// drawing loops, so entry n of the big-wave arrays matches column n.
	/// </summary>
	private void InitOceanTagentDir()
	{
		if (this.shoudWaveHeighInit)
		{
			this.waveHeightIndex = 0;
			for (int i = g_width - 1, half = g_width / 2; i >= half; i--)
			{
				float t = (i - half) * 1f / (g_width / 2f);
				this.initOceanTagentDir(this.waveHeightIndex++, this.getBezier(this.bp, t));
			}
			for (int j = g_width / 2 - 1; j >= 0; j--)
			{
				float t = j * 1f * (2f / g_width);
				this.initOceanTagentDir(this.waveHeightIndex++, this.getBezier(this.fp, t));
			}
			this.shoudWaveHeighInit = false;
		}
	}
	/// <summary>
	/// Draws like dynamicDraw but blends start points toward standing ones, with gravity on the
	/// first three back points, and records process. Afterwards the columns around the join are
	/// replaced by a quadratic arc through two existing vertices and a raised top point; for
	/// g_width 100, topStart 47 and topEnd 65 map to columns 52 down to 34.
	/// </summary>
	private void dynamicWaveStandUp(int y, float process, float heightScale)
	{
		this.curStandUpProcess = process;
		for (int i = 0; i < fp.Length; i++)
		{
			frontP[i] = getPosState(fP_start[i], fp[i], process, true);
		}
		for (int j = 0; j < bp.Length; j++)
		{
			backP[j] = getPosState(bp_start[j], bp[j], process, j < 3);
		}
		Vector3 vertex = Vector3.zero;
		Vector3 curvePos = Vector3.zero;
		if (this.shoudWaveHeighInit)
		{
			this.waveHeightIndex = 0;
		}
		for (int k = g_width - 1, half = g_width / 2; k >= half; k--)
		{
			int index = y * g_width + g_width - 1 - k;
			vertex = this.BaseT_vertices[index];
			float t = (k - half) * 1f / (g_width / 2f);
			curvePos = this.getBezier(backP, t);
			vertex.x = curvePos.z;
			vertex.y = curvePos.y * heightScale;
			this.t_vertices[index] = vertex;
		}
		for (int l = g_width / 2 - 1; l >= 0; l--)
		{
			int index = y * g_width + g_width - 1 - l;
			vertex = this.BaseT_vertices[index];
			float t = l * 1f * (2f / g_width);
			curvePos = this.getBezier(frontP, t);
			vertex.x = curvePos.z;
			vertex.y = curvePos.y * heightScale;
			this.t_vertices[index] = vertex;
		}
		int topStart = (int)(this.fpProcess * (g_width / 2f));
		int topEnd = (int)(this.bpProcess * (g_width / 2f)) + g_width / 2;
		int topWidth = topEnd - topStart;
		Vector3 posState = this.getPosState(this.fP_start[this.fP_start.Length - 1], this.tp, process, true);
		// The top point takes the row's own z, so the arc stays in the row plane. The arc ends are
		// read before the loop overwrites them, and t values of 0 and 1 reproduce them.
		Vector3 topPoint = new Vector3(posState.z, posState.y * heightScale, this.t_vertices[y * g_width + g_width - 1 - topStart].z);
		this.topP[0] = this.t_vertices[y * g_width + g_width - 1 - topStart];
		this.topP[1] = topPoint;
		this.topP[2] = this.t_vertices[y * g_width + g_width - 1 - topEnd];
		for (int m = topStart; m <= topEnd; m++)
		{
			int index = y * g_width + g_width - 1 - m;
			float t = (m - topStart) * 1f / topWidth;
			curvePos = this.getBezier(this.topP, t);
			this.t_vertices[index] = curvePos;
		}
	}
	/// <summary>
	/// Clears both flow flags so that a new flow can run, then redraws every row with the product
	/// of its two height scales.
	/// </summary>
	public override void updateWaveStandUp(float process)
	{
		this.isNoFlow = false;
		this.isHeadFrontDonwOk = false;
		for (int i = 0; i < g_height; i++)
		{
			this.dynamicWaveStandUp(i, process, WaveFrontHeightScale[i] * this.WaveBackHeightScale[i]);
		}
	}
	/// <summary>
	/// Stores point t as (z, y). For t &gt; 0, the tangent at t-1 is the previous point minus this
	/// one, and it is copied to t so that the last slot is filled. The angle at t-1 is the Atan2,
	/// in degrees, of this point minus the previous one.
	/// </summary>
	private void initOceanTagentDir(int t, Vector3 new_position)
	{
		this.BaseBigWaveHeight[t] = new Vector2(new_position.z, new_position.y);
		if (t > 0)
		{
			this.BaseBigWaveTagentDir[t - 1] = new Vector3(this.BaseBigWaveHeight[t - 1].x - this.BaseBigWaveHeight[t].x, this.BaseBigWaveHeight[t - 1].y - this.BaseBigWaveHeight[t].y, 0f);
			this.BaseBigWaveTagentDir[t] = this.BaseBigWaveTagentDir[t - 1];
		}
		if (t > 0)
		{
			this.BaseBigWaveAngle[t - 1] = Mathf.Rad2Deg * Mathf.Atan2(this.BaseBigWaveHeight[t].y - this.BaseBigWaveHeight[t - 1].y, this.BaseBigWaveHeight[t].x - this.BaseBigWaveHeight[t - 1].x);
		}
	}
	/// <summary>
	/// z moves linearly with the clamped process; y moves with the square of the process when
	/// isHasGravity is set and linearly otherwise; x always takes end's x. At 0.5 with gravity, y
	/// covers 25% of its span and z covers 50%.
	/// </summary>
	private Vector3 getPosState(Vector3 start, Vector3 end, float process, bool isHasGravity)
	{
		process = Mathf.Clamp01(process);
		float yProcess = 1f;
		if (isHasGravity)
		{
			yProcess = process * process;
		}
		else
		{
			yProcess = process;
		}

		Vector3 delta = end - start;
		return start + new Vector3(delta.x, delta.y * yProcess, delta.z * process);
	}
	/// <summary>
	/// m choose n, computed as (n+1)·…·m divided in turn by 2…m-n. Each integer division is exact,
	/// because a product of k consecutive integers is divisible by k!. For example, m 4 and n 1
	/// give 24/2/3 = 4.
	/// </summary>
	private int getCmn(int m, int n)
	{
		int result = 1;
		if (n == 0)
		{
			return result;
		}
		for (int i = n + 1; i <= m; i++)
		{
			result *= i;
		}
		for (int j = 2; j <= m - n; j++)
		{
			result /= j;
		}
		return result;
	}
	/// <summary>
	/// cnt 0 yields 1, even when x is 0, so getBezier returns the first point at t 0 and the last
	/// point at t 1.
	/// </summary>
	private float getPow(float x, int cnt)
	{
		float result = 1f;
		for (int i = 0; i < cnt; i++)
		{
			result *= x;
		}
		return result;
	}
	private Vector3 getBezier(Vector3[] pos, float t)
	{
		int count = pos.Length;
		Vector3 result = Vector3.zero;
		for (int i = 0; i < count; i++)
		{
			result += this.getCmn(count - 1, i) * this.getPow(t, i) * this.getPow(1f - t, count - 1 - i) * pos[i];
		}
		return result;
	}
	/// <summary>
	/// Every point has x 0, so only z (which becomes vertex x) and y shape the curves. Several edge
	/// fields, and xHeight, are read from these tables.
	/// </summary>
	private void initBezierPoint()
	{
		this.fP_start = new Vector3[5];
		this.fP_start[0] = new Vector3(0f, 0f, 120f);
		this.fP_start[1] = new Vector3(0f, 0f, 25f);
		this.fP_start[2] = new Vector3(0f, 0f, 0f);
		this.fP_start[3] = new Vector3(0f, 0f, 2.6f);
		this.fP_start[4] = new Vector3(0f, 0f, 0f);
		this.fp = new Vector3[5];
		this.fp[0] = new Vector3(0f, 0f, 120f);
		this.fp[1] = new Vector3(0f, 0f, 25f);
		this.fp[2] = new Vector3(0f, 0f, 0f);
		this.fp[3] = new Vector3(0f, 17.3f, 2.9f);
		this.fp[4] = new Vector3(0f, 24f, 0f);
		this.tp = new Vector3(0f, 25.5f, 0f);
		this.fp_end = new Vector3[5];
		this.fp_end[0] = new Vector3(0f, 0f, 120f);
		this.fp_end[1] = new Vector3(0f, 0f, 25f);
		this.fp_end[2] = new Vector3(0f, -6f, -29.7f);
		this.fp_end[3] = new Vector3(0f, 49.9f, 8.6f);
		this.fp_end[4] = new Vector3(0f, 2.4f, 21.5f);
		this.bp_start = new Vector3[4];
		this.bp_start[0] = new Vector3(0f, 0f, 0f);
		this.bp_start[1] = new Vector3(0f, 0f, -11.45f);
		this.bp_start[2] = new Vector3(0f, 0f, -19.6f);
		this.bp_start[3] = new Vector3(0f, 0f, -60f);
		this.bp = new Vector3[4];
		this.bp[0] = new Vector3(0f, 24f, 0f);
		this.bp[1] = new Vector3(0f, 25.6f, 0f);
		this.bp[2] = new Vector3(0f, 28f, -11f);
		this.bp[3] = new Vector3(0f, 0f, -32f);
		this.xHeight = this.bp[0].y;
		this.bp_end = new Vector3[4];
		this.bp_end[0] = new Vector3(0f, 2.4f, 21.5f);
		this.bp_end[1] = new Vector3(0f, 31.7f, 18.5f);
		this.bp_end[2] = new Vector3(0f, 34.4f, -11f);
		this.bp_end[3] = new Vector3(0f, 0f, -32f);
		// Work arrays are sized from the tables, so changing a table's length changes the curve
		// degree.
		this.frontP = new Vector3[this.fp.Length];
		this.backP = new Vector3[this.bp.Length];
		this.topP = new Vector3[3];
		this.EdgeMinX = this.bp_end[this.bp_end.Length - 1].z;
		this.EdgeMaxX = this.fp[0].z;
		this.MaxXPos = 0f;
		this.outLineZ = -12f;
		this.minZPos = 80f;
		this.minXPos = this.fp_end[this.fp_end.Length - 1].z;
		this.outLineX = this.fp_end[0].z;
		this.UnderWaterAimX = 8f;
		this.UnderWaterMaxX = 6f;
		this.UnderWaterMinX = 14f;
	}

	/// <summary>
	/// Order matters here: curWaveStateMaxX must be set before initWaveHeightScale, whose first
	/// call fixes curMaxForwardLenth from it, and WaveBackHeightScale must be filled before
	/// addBigWave draws the rows.
	/// </summary>
	public override void initWaveShape(Vector3[] _BaseT_vertices, Vector2[] _uv, Vector3 _size, int _g_width, int _g_height)
	{
		this.size = _size;
		this.uv = _uv;
		this.g_width = _g_width;
		this.g_height = _g_height;
		this.BaseT_vertices = _BaseT_vertices;
		this.WaveYProcess = new float[this.g_height];
		this.UpEdge = new int[this.g_height];
		for (int i = 0; i < this.WaveYProcess.Length; i++)
		{
			this.WaveYProcess[i] = 0f;
		}
		this.WaveFrontHeightScale = new float[this.g_height];
		Vector2 scale = new Vector2(1f / (this.g_width - 1f), 1f / (this.g_height - 1f));
		this.t_vertices = new Vector3[this.g_height * this.g_width];
		// Head travel in rows: 17.6 when waveHeadDownLenth is 11 and lenth is 0.
		this.curWaveStateMaxX = this.waveHeadDownLenth * 16f / 10f - this.lenth;
		this.initWaveHeightScale(this.size.y);
		this.initFlowDownShapeBerierP(this.waveHeadDownLenth);
		this.initBezierPoint();
		this.sizeScale = new Vector3(this.size.x / (this.g_width - 1f), this.size.y, this.size.z / (this.g_height - 1f));
		this.initWaveMaxHeight();
		for (int j = 0; j < this.g_height; j++)
		{
			this.WaveBackHeightScale[j] = this.getWaveBackHeightScale(j);
			for (int k = 0; k < this.g_width; k++)
			{
				int index = j * this.g_width + k;
				Vector3 v = new Vector3(k, 0f, j);
				this.BaseT_vertices[index] = Vector3.Scale(this.sizeScale, v);
				// Rows before y_pos - waveHeadDownLenth are spread threefold and shifted so that
				// the boundary row keeps its plain z; with 40 and 11, row 0 lands at -58 steps and
				// row 29 at 29. Rows past the middle band go through getChangedLocalZ.
				if (j < this.y_pos - this.waveHeadDownLenth)
				{
					this.BaseT_vertices[index].z = this.BaseT_vertices[index].z * 3f - 2f * (this.y_pos - this.waveHeadDownLenth) * this.sizeScale.z;
				}
				else if (j > this.y_pos + this.waveHeadDownLenth)
				{
					this.BaseT_vertices[index].z = this.getChangedLocalZ(j) * this.sizeScale.z;
				}
				this.uv[j * this.g_width + k] = Vector2.Scale(new Vector2(k, j), scale);
			}
		}
		this.addBigWave();
		this.InitOceanTagentDir();
		if (MobileLayer.isCommonPhone())
		{
			this.isFlowOnce = true;
		}
		else
		{
			this.isFlowOnce = false;
		}
	}
	/// <summary>
	/// Passes the plain row index, so this overload skips the stretch mapping.
	/// </summary>
	private void initWaveHeightScale(float curXHeight)
	{
		for (int i = 0; i < this.g_height; i++)
		{
			WaveFrontHeightScale[i] = this.getWaveHeightScale(i, curXHeight);
		}
	}
	/// <summary>
	/// Furthest row the head reaches: start offset plus travel plus the shaper width, for example
	/// 24 + 17.6 + 18.7 = 60.3.
	/// </summary>
	private float getMaxForwardLenth()
	{
		return this.curWaveHeadOffset + this.curWaveStateMaxX + this.waveHeadDownLenth * this.flowDownShapeDistanceScale;
	}
	/// <summary>
	/// Allocates the per-column arrays once, resets the state machine and draws every row at
	/// stand-up progress 0.
	/// </summary>
	private void addBigWave()
	{
		if (this.BaseBigWaveHeight == null || this.BaseBigWaveHeight.Length == 0)
		{
			this.BaseBigWaveHeight = new Vector2[this.g_width];
			this.BaseBigWaveTagentDir = new Vector3[this.g_width];
			this.BaseBigWaveAngle = new float[this.g_width];
		}
		this.waveMovingState = 0;
		this.waveHeightIndex = 0;
		this.updateWaveStandUp(0f);
	}
	protected override Vector3 FlushWaveProcessShape(int y, float WaveFlowHeadDownProcess, float WaveFrontHeightScale, bool shoudWaveHeighInit, float curXheight, float waveBackHeightScale = 1f, float heightScale = 1f)
	{
		Vector3 crest = this.dynamicDraw(y, WaveFlowHeadDownProcess, WaveFrontHeightScale * waveBackHeightScale);
		this.updateWaveParticle(crest, WaveFlowHeadDownProcess);
		return crest;
	}
	/// <summary>
	/// Picks a particle system from the vertex z in bands of 16 offset by 48, so z 0 selects index
	/// 3. It plays at progress 0.95 or above and stops below that; a null list or an out-of-range
	/// index does nothing.
	/// </summary>
	private void updateWaveParticle(Vector3 crest,float WaveFlowHeadDownProcess)
	{
		if (waveDownParticles == null) return;
		int index = (int)((crest.z+48)/16);
		if (index >= 0 && index < waveDownParticles.Count)
		{
			if (WaveFlowHeadDownProcess >= 0.95f)
			{
				if (waveDownParticles[index].isPlaying == false)
				{
					waveDownParticles[index].Play();
				}
			}
			else
			{
				if (waveDownParticles[index].isPlaying == true)
				{
					waveDownParticles[index].Stop();
				}
			}
		}
	}
	private void initWaveMaxHeight()
	{
		this.waveMaxHeight = new float[this.g_height];
		this.WaveBackHeightScale = new float[this.g_height];
		// The phase advances by π over one full flow-down duration, which is 1.6 seconds with the
		// initial values.
		this.waveMaxHeightMoveSpeed = Mathf.PI / (this.WaveFlowDownTime + this.WaveFlowDownSecondStepTime);
	}
	private float getWaveMaxHeight(float time, float y, float z, float yScale)
	{
		float delta = this.waveMaxHeightMoveSpeed * time + z * this.waveMaxHeightXFactor + this.waveHeightMoveOffset;
		// Sin of a cosine scaled to ±π/2 stays within [-1, 1], so the added height runs from 0 to
		// waveMaxHeightFactor·yScale, with the phase shifting along z.
		return this.xHeight + (ZMyth.Sin(ZMyth.Cos(delta) * Mathf.PI / 2f) + 1f) / 2f * this.waveMaxHeightFactor * yScale;
	}
	private void addWaveHeadFlow()
	{
		if (this.waveMovingState != 0)
		{
			return;
		}
		this.curWaveState.x = this.curWaveStateMaxX;
		this.curWaveState.y = this.waveHeadDownLenth;
		this.curWaveState.z = Time.time;
		this.waveMovingState = 1;
	}
	private void initFlowDownShapeBerierP(float lenth)
	{
		// P0 lies on the cosine shape at 0.75 lengths, so the bridge starts without a jump; P1 and
		// P2 at height 0 end the shape at 1.7 lengths.
		this.FlowDownShaperP0 = new Vector2(this.flowDownShapeStartScale * lenth, this.getWaveFlowDownShape(this.flowDownShapeStartScale * lenth, lenth));
		this.FlowDownShaperP1 = new Vector2(lenth * this.flowDownShapeP1Scale, 0f);
		this.FlowDownShaperP2 = new Vector2(lenth * this.flowDownShapeDistanceScale, 0f);
	}
	/// <summary>
	/// Fourth root of cos(x/lenth·π/2): 1 at x 0, 0 at x lenth, and 0 wherever the cosine is
	/// negative. At 0.75·lenth it is about 0.79.
	/// </summary>
	private float getWaveFlowDownShape(float x, float lenth)
	{
		float result = Mathf.Cos(x / lenth * Mathf.PI / 2f);
		if (result >= 0f)
		{
			return Mathf.Sqrt(Mathf.Sqrt(result));
		}
		return 0f;
	}
	/// <summary>
	/// Head profile along the rows: the cosine part below 0.75 lengths, the bridge from 0.75 to 1.7
	/// lengths with its parameter rescaled to 0..1, and 0 beyond.
	/// </summary>
	private float getWaveFlowDownShaper(float x, float lenth)
	{
		if (x >= this.flowDownShapeStartScale * lenth && x <= this.flowDownShapeDistanceScale * lenth)
		{
			return this.getBerierPos(this.FlowDownShaperP0, this.FlowDownShaperP1, this.FlowDownShaperP2, (x - this.flowDownShapeStartScale * lenth) / (this.flowDownShapeDistanceScale - this.flowDownShapeStartScale) / lenth).y;
		}
		if (x < this.flowDownShapeStartScale * lenth)
		{
			return this.getWaveFlowDownShape(x, lenth);
		}
		return 0f;
	}
	/// <summary>
	/// Second phase. Until a frame leaves no row before waveHeadStart below 1 - Eps, those rows
	/// ease toward 1 and are redrawn; after that they are left alone. Later rows up to endY ease
	/// toward 1 before waveHeadOffset and toward the head shape within 1.7 lengths after it, and
	/// rows further on are zeroed. Returns the last fully-down row, or waveHeadStart.
	/// </summary>
	private int updateWaveMovingState2(int waveHeadStart, float endY, float waveHeadOffset, float _Scale, float downProcss)
	{
		int headDownEnd = waveHeadStart;
		if (!this.isHeadFrontDonwOk)
		{
			this.isHeadFrontDonwOk = true;
			for (int i = 0; i < waveHeadStart; i++)
			{
				// Closes a fixed fraction of the gap each frame, about 13% at 60 fps with a damp
				// of 8.
				this.WaveYProcess[i] = Mathf.Lerp(this.WaveYProcess[i], 1f, Time.deltaTime * _Scale);
				this.FlushWaveProcessShape(i, this.WaveYProcess[i] * downProcss, this.WaveFrontHeightScale[i], false, this.waveMaxHeight[i], this.WaveBackHeightScale[i], 1f);
				if (this.WaveYProcess[i] * downProcss <= 1f - ZMyth.Eps)
				{
					this.isHeadFrontDonwOk = false;
				}
			}
		}
		for (int j = waveHeadStart, end = Mathf.Min(this.g_height, Mathf.CeilToInt(endY)); j < end; j++)
		{
			if (j < waveHeadOffset)
			{
				this.WaveYProcess[j] = Mathf.Lerp(this.WaveYProcess[j], 1f, Time.deltaTime * _Scale);
			}
			else if (j <= waveHeadOffset + this.waveHeadDownLenth * this.flowDownShapeDistanceScale)
			{
				this.WaveYProcess[j] = Mathf.Lerp(this.WaveYProcess[j], this.getWaveFlowDownShaper(j - waveHeadOffset, this.waveHeadDownLenth), Time.deltaTime * _Scale);
			}
			else
			{
				this.WaveYProcess[j] = 0f;
			}
			this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
			
			if (this.isHeadFrontDonwOk && this.WaveYProcess[j] * downProcss > 1f - ZMyth.Eps)
			{
				headDownEnd = Mathf.Max(j, headDownEnd);
			}
		}
		return headDownEnd;
	}
	private Vector3 getBerierPos(Vector3 t0, Vector3 t1, Vector3 t2, Vector3 t3, float t)
	{
		float c = 1f - t;
		return c * c * c * t0 + 3f * t1 * t * c * c + 3f * t2 * t * t * c + t3 * t * t * t;
	}
	private Vector2 getBerierPos(Vector2 t0, Vector2 t1, Vector2 t2, float t)
	{
		float c = 1f - t;
		return c * c * t0 + 2f * t1 * c * t + t2 * t * t;
	}
	/// <summary>
	/// From idle this only starts a flow. After that, timeProcess runs from 0 to 1 over both phase
	/// times and pulls waveHeadOffset back by up to the travel distance; halfway through that gives
	/// 24 - 8.8 = 15.2. Phase 2 counts frame time up to WaveFlowDownSecondStepTime and then returns
	/// to idle.
	/// </summary>
	public override void updateWaveHeadFlow(float downProcss)
	{
		if (this.isNoFlow)
		{
			return;
		}
		float offsetx = this.curWaveHeadOffset;
		this.waveHeadOffset = offsetx;
		if (this.waveMovingState == 0)
		{
			this.addWaveHeadFlow();
		}
		else
		{
			float timeProcess = Mathf.Clamp01((Time.time - this.curWaveState.z) / (this.WaveFlowDownTime + this.WaveFlowDownSecondStepTime));
			this.waveHeadOffset = offsetx - timeProcess * this.curWaveState.x;
			int startY = Mathf.Max(0, Mathf.CeilToInt(this.waveHeadOffset));
			float endY = this.waveHeadOffset + this.curWaveState.x + this.waveHeadDownLenth * this.flowDownShapeDistanceScale;
			if (this.waveMovingState == 1)
			{
				this.curMaxFlowDownHeadLenth = startY;
				this.updateWaveMovingState1(startY, endY, offsetx, downProcss);
				if (Time.time - this.curWaveState.z > this.WaveFlowDownTime)
				{
					this.waveMovingState = 2;
					this.deltaTime = 0f;
				}
			}
			else if (this.waveMovingState == 2)
			{
				// Keeps the start row from falling below the furthest row already fully down.
				startY = Mathf.Max(startY, this.curMaxFlowDownHeadLenth);
				this.curMaxFlowDownHeadLenth = this.updateWaveMovingState2(startY, endY, this.curWaveState.x + this.waveHeadOffset, this.recoverSpeedDamp, downProcss);
				this.deltaTime += Time.deltaTime;
				if (this.deltaTime >= this.WaveFlowDownSecondStepTime)
				{
					this.waveMovingState = 0;
					if (this.isFlowOnce)
					{
						this.isNoFlow = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// First phase. Compares the head shape at waveHeadOffset with a copy shifted one travel
	/// distance ahead and scaled by headProcess, the squared time fraction. The first row within
	/// one travel of startY where the copy is not lower marks a crossing. Rows before the midpoint
	/// keep the current shape, rows up to p1.x follow a quadratic bridge, and later rows use the
	/// copy. Without a crossing, each row up to endY takes the larger of the two shapes.
	/// </summary>
	private void updateWaveMovingState1(int startY, float endY, float offsetx, float downProcss)
	{
		float headProcess = Mathf.Clamp01((Time.time - this.curWaveState.z) / this.WaveFlowDownTime);
		headProcess *= headProcess;
		int endIndex = Mathf.Min(Mathf.CeilToInt(offsetx + this.curWaveStateMaxX + this.flowDownShapeDistanceScale * this.waveHeadDownLenth), this.g_height);
		int xindex = -1;
		Vector2 start = new Vector2(startY, 1f);
		Vector2 p0 = new Vector2(0f, 1f);
		Vector2 p1 = new Vector2(startY + this.curWaveState.x, headProcess);
		for (int i = startY; i < endIndex; i++)
		{
			if (i <= startY + this.curWaveState.x)
			{
				float cur_t = this.getWaveFlowDownShaper(i - this.waveHeadOffset, this.waveHeadDownLenth);
				float cur_pre_t = this.getWaveFlowDownShaper(i - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * headProcess;
				if (cur_pre_t >= cur_t)
				{
					xindex = i;
					p0 = new Vector2(xindex, cur_pre_t);
					// The bridge end slides from startY + travel when headProcess is 1 toward the
					// crossing row when it is 0. startX uses integer division, so 16 and 21 give
					// 18.
					float x = (startY + this.curWaveState.x) * headProcess + xindex * (1f - headProcess);
					float startX = (startY + xindex) / 2;
					p1 = new Vector2(x, this.getWaveFlowDownShaper(x - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * headProcess);
					start = new Vector2(startX, this.getWaveFlowDownShaper(startX - this.waveHeadOffset, this.waveHeadDownLenth));
					break;
				}
			}
		}
		for (int j = startY; j < endIndex; j++)
		{
			if (xindex == -1)
			{
				if (j <= endY)
				{
					float cur_t = this.getWaveFlowDownShaper(j - this.waveHeadOffset, this.waveHeadDownLenth);
					float cur_pre_t = this.getWaveFlowDownShaper(j - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * headProcess;
					if (cur_pre_t >= cur_t)
					{
						this.WaveYProcess[j] = cur_pre_t;
						this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], headProcess);
					}
					else
					{
						this.WaveYProcess[j] = cur_t;
						this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
					}
				}
			}
			else if (j <= endY)
			{
				if (j < start.x)
				{
					this.WaveYProcess[j] = this.getWaveFlowDownShaper(j - this.waveHeadOffset, this.waveHeadDownLenth);
					this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
				}
				else if (j <= p1.x)
				{
					float y = this.getBerierPos(start, p0, p1, (j - start.x) * 1f / (p1.x - start.x)).y;
					this.WaveYProcess[j] = y;
					this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
				}
				else
				{
					this.WaveYProcess[j] = this.getWaveFlowDownShaper(j - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * headProcess;
					this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
				}
			}
		}
	}
	public override float getWaveHeadOffsetDis()
	{
		return this.waveHeadOffset * this.sizeScale.z;
	}
	/// <summary>
	/// Tilt is 0 before curMaxForwardLenth and then grows linearly to -maxZAngle at g_height_front;
	/// with a start of 65.3, row 92.65 gives -1.5.
	/// </summary>
	public override float getPlayerZAngle(float posZ)
	{
		float localZ = (posZ - this.OceanPos.z) / this.sizeScale.z;
		float noChangedLocalZ = this.getNoChangedLocalZ(localZ);
		float dis = noChangedLocalZ - this.curMaxForwardLenth;
		if (dis < 0f)
		{
			return 0f;
		}
		return -Mathf.Clamp01(dis / (this.g_height_front - this.curMaxForwardLenth)) * maxZAngle;
	}
	/// <summary>
	/// Inverse of the grid stretch, so that stretched 69 maps back to row 60 with the initial
	/// values.
	/// </summary>
	private float getNoChangedLocalZ(float localZ)
	{
		if (localZ < this.y_pos - this.waveHeadDownLenth)
		{
			return (localZ + 2f * (this.y_pos - this.waveHeadDownLenth)) / 3f;
		}
		if (localZ <= this.y_pos + this.waveHeadDownLenth)
		{
			return localZ;
		}
		if (localZ < (this.g_height_front - (this.y_pos + this.waveHeadDownLenth)) * this.stretchWaveWidthScale + (this.y_pos + this.waveHeadDownLenth))
		{
			return (localZ - (this.y_pos + this.waveHeadDownLenth)) / this.stretchWaveWidthScale + (this.y_pos + this.waveHeadDownLenth);
		}
		return (localZ - ((this.g_height_front - (this.y_pos + this.waveHeadDownLenth)) * this.stretchWaveWidthScale + (this.y_pos + this.waveHeadDownLenth))) / this.stretchWaveFrontScale + this.g_height_front;
	}

	/// <summary>
	/// Both branches give the same value at g_height_front, so the stretch is continuous there.
	/// </summary>
	private float getChangedLocalZ(float loacalZ)
	{
		if (loacalZ < this.g_height_front)
		{
			return (loacalZ - (this.y_pos + this.waveHeadDownLenth)) * this.stretchWaveWidthScale + (this.y_pos + this.waveHeadDownLenth);
		}
		return (loacalZ - this.g_height_front) * this.stretchWaveFrontScale + (this.g_height_front - (this.y_pos + this.waveHeadDownLenth)) * this.stretchWaveWidthScale + (this.y_pos + this.waveHeadDownLenth);
	}

	public override float getWaveHeightScale(float j, bool isShowLog = false)
	{
		if (isShowLog)
		{
			Debug.Log((this.getNoChangedLocalZ(j)) + ":" + getWaveHeightScale(this.getNoChangedLocalZ(j), this.xHeight) + " " +xHeight);
		}
		return this.getWaveHeightScale(this.getNoChangedLocalZ(j), this.xHeight);
	}

	/// <summary>
	/// The coefficient is fixed from the first caller's height; a caller using that same height
	/// gets 1 - (dis/n)², which reaches 0 at g_height_front.
	/// </summary>
	private void initWaveHeightScaleInfo(float curXHeight)
	{
		if (!this.isInitedHeightScale)
		{
			this.curMaxForwardLenth = this.getMaxForwardLenth() + 5f;
			float n = this.g_height_front - this.curMaxForwardLenth;
			this.WaveHeightScaleA = curXHeight / n / n;
			this.isInitedHeightScale = true;
		}
	}
	
	public float getWaveHeightScale(float _localZ, float curXHeight)
	{
		this.initWaveHeightScaleInfo(curXHeight);
		float dis = _localZ - this.curMaxForwardLenth;
		if (dis < 0f)
		{
			return 1f;
		}
		// With equal heights, dis = n/2 gives 0.75.
		return Mathf.Clamp01((-1f * this.WaveHeightScaleA * dis * dis + curXHeight) / curXHeight);
	}
	/// <summary>
	/// Capped at UpEdge.Length - 2 so that a next row always exists.
	/// </summary>
	private int getZIndex(float z)
	{
		int index = (int)this.getNoChangedLocalZ(z / this.sizeScale.z);
		if (index < 0)
		{
			index = 0;
		}
		else if (index >= this.UpEdge.Length - 1)
		{
			index = this.UpEdge.Length - 2;
		}
		return index;
	}
	/// <summary>
	/// Passes x to MyUtil.FindMid with the bounds of half of row zIndex: the row start to its
	/// midpoint when isBack, otherwise the midpoint to the row end. If row zIndex has no following
	/// row, it returns 0.
	/// </summary>
	private int getIndex(float x, int zIndex, bool isBack)
	{
		int result = 0;
		if (zIndex >= 0 && zIndex + 1 < this.UpEdge.Length)
		{
			if (isBack)
			{
				result = MyUtil.FindMid(x, this.t_vertices, zIndex * this.g_width, this.g_width / 2 + zIndex * this.g_width);
			}
			else
			{
				result = MyUtil.FindMid(x, this.t_vertices, this.g_width / 2 + zIndex * this.g_width, this.g_width + zIndex * this.g_width);
			}
		}
		return result;
	}
	private int getIndex(float x, int zIndex)
	{
		int result = 0;
		if (zIndex >= 0 && zIndex + 1 < this.UpEdge.Length)
		{
			result = MyUtil.FindMid(x, this.t_vertices, zIndex * this.g_width, this.g_width + zIndex * this.g_width);
		}
		return result;
	}
	public override float getWaveXEdge(float _z)
	{
		return this.UnderWaterMaxX;
	}
	/// <summary>
	/// With the initial values this is 1 - (1 - y/29)², so row 0 gives 0, row 14.5 gives 0.75 and
	/// rows from 29 on give 1.
	/// </summary>
	public float getWaveBackHeightScale(float y)
	{
		float result = 1f;
		float y_pos_tag = this.y_pos - this.waveHeadDownLenth;
		if (y < y_pos_tag)
		{
			float t = Mathf.Clamp01(1f - y / y_pos_tag);
			result = 1f - t * t;
		}
		return result;
	}
	/// <summary>
	/// For each row, finds the column nearest x 0 and stores it in UpEdge, then lifts vertices
	/// between the first columns past x -7.5 and x 1.8 toward a time-varying crest height. The lift
	/// weight is 1 at x 0 and falls linearly to 0 at each offset, with the side chosen by column
	/// order; x -3.75 gets half. Must run after the rows are drawn.
	/// </summary>
	public override void updateWaveMaxHeight()
	{
		float minAbsX = -100f;
		for (int i = 0; i < this.g_height; i++)
		{
			minAbsX = 100f;
			int edgeIndex = 0;
			int backIndex = -1;
			int frontIndex = -1;
			for (int j = 0; j < this.g_width; j++)
			{
				int index = i * this.g_width + j;
				if (this.t_vertices[index].x > this.maxHeightBackXOffset && backIndex == -1)
				{
					backIndex = index;
				}
				if (this.t_vertices[index].x > this.maxHeightfrontXOffset && frontIndex == -1)
				{
					frontIndex = index;
				}
				if (Mathf.Abs(this.t_vertices[index].x) < minAbsX)
				{
					minAbsX = Mathf.Abs(this.t_vertices[index].x);
					edgeIndex = index;
				}
			}
			this.UpEdge[i] = edgeIndex - this.g_width * i;
			this.waveMaxHeight[i] = this.getWaveMaxHeight(Time.time, this.t_vertices[edgeIndex].y, this.t_vertices[edgeIndex].z, WaveFrontHeightScale[i] * this.WaveBackHeightScale[i] * this.curStandUpProcess) * this.curStandUpProcess * this.curStandUpProcess * WaveFrontHeightScale[i] * this.WaveBackHeightScale[i];
			
			float heightOffset = this.waveMaxHeight[i] - this.t_vertices[edgeIndex].y;
			if (backIndex != -1 && frontIndex != -1)
			{
				for (int k = backIndex; k < frontIndex; k++)
				{
					float t = 1f;
					if (k < edgeIndex)
					{
						t = 1f - Mathf.Clamp01(Mathf.Abs(this.t_vertices[k].x / this.maxHeightBackXOffset));
					}
					else
					{
						t = 1f - Mathf.Clamp01(Mathf.Abs(this.t_vertices[k].x / this.maxHeightfrontXOffset));
					}
					this.t_vertices[k].y += heightOffset * t;
				}
			}
		}
	}
	public override float getPlayerHeight(float x, float z)
	{
		float localX = x - this.OceanPos.x;
		if (localX < 0f)
		{
			return this.getRealPlayerHeight(x, z, true);
		}
		return this.getRealPlayerHeight(x, z, false);
	}
	public override int getCurHeightZIndex()
	{
		return this.zIndex;
	}
	public override int getCurHeightXIndex()
	{
		return this.xIndex;
	}
	/// <summary>
	/// xScale is the weight of the current column, so this is the weight of the next one.
	/// </summary>
	public override float getCurHeightXScale()
	{
		return 1f - this.xScale;
	}
	/// <summary>
	/// Finds the row from plain local z and the column through getIndex, then interpolates along z
	/// on two columns and then across x. Rows before the max forward row are moved up to it and
	/// keep their own height scale; other rows use a scale of 1. zIndex, xIndex and xScale are kept
	/// for the accessors.
	/// </summary>
	public override float getRealPlayerHeight(float _x, float _z, bool isBack = false)
	{
		this.OceanPos = this.oceanTransform.position;
		float px = _x - this.OceanPos.x;
		float pz = _z - this.OceanPos.z;
		this.zIndex = this.getZIndex(pz);
		float heightScale = this.WaveFrontHeightScale[this.zIndex];
		int maxForwardIndex = Mathf.CeilToInt(this.getMaxForwardLenth());
		if (this.zIndex < maxForwardIndex)
		{
			this.zIndex = maxForwardIndex;
		}
		else
		{
			heightScale = 1f;
		}
		int vertexIndex = this.getIndex(px, this.zIndex);
		this.xIndex = vertexIndex - this.zIndex * this.g_width;
		int index = vertexIndex;
		int nextRowIndex = vertexIndex + this.g_width;
		int nextIndex = vertexIndex + 1;
		int nextRowNextIndex = vertexIndex + this.g_width + 1;
		float zScale = 0f;
		this.xScale = 0f;
		float division = 0f;
		// zScale is not clamped, so a point outside the row pair extrapolates.
		if (index >= 0 && nextRowNextIndex < this.t_vertices.Length)
		{
			division = this.t_vertices[nextRowIndex].z - this.t_vertices[index].z;
		}
		else if (index < 0)
		{
			index = 0;
			nextRowNextIndex = this.g_width + index;
		}
		else
		{
			nextRowNextIndex = this.t_vertices.Length - 1;
			index = nextRowNextIndex - this.g_width;
		}
		if (Mathf.Abs(division) < ZMyth.Eps)
		{
			zScale = 1f;
		}
		else
		{
			zScale = (pz - this.t_vertices[index].z) / division;
		}
		Vector3 pos = this.t_vertices[index] + (this.t_vertices[nextRowIndex] - this.t_vertices[index]) * zScale;
		Vector3 nextPos = this.t_vertices[nextIndex] + (this.t_vertices[nextRowNextIndex] - this.t_vertices[nextIndex]) * zScale;
		division = pos.x - nextPos.x;
		if (Mathf.Abs(division) < ZMyth.Eps)
		{
			this.xScale = 1f;
		}
		else
		{
			// 1 means at the current column; for example, pos.x 2, nextPos.x 4 and px 3 give 0.5,
			// which puts the height midway.
			this.xScale = Mathf.Clamp01((px - nextPos.x) / division);
		}
		return (nextPos.y + (pos.y - nextPos.y) * this.xScale) * heightScale + this.OceanPos.y;
	}
}
