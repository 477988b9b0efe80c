using System;
using UnityEngine;

public class WaveShapeBSQX : WaveShapeSource
{
	private Vector3[] frontP;
	private Vector3[] backP;
	private Vector3[] topP;
	private float curStandUpProcess;
	private Vector3[] fP_start;
	private Vector3[] bp_start;
	private Vector3[] fp;
	private Vector3[] fp_end;
	private Vector3[] bp;
	private Vector3[] bp_end;
	private Vector3 tp;
	private Vector3 sizeScale;
	private int g_height;
	private int g_width;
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
	private Vector3 curWaveState;
	private float curWaveStateMaxX;
	private float curWaveHeadOffset = 24f;
	public int waveMovingState;
	private float deltaTime;
	private float waveHeadOffset;
	public float recoverSpeedDamp = 8f;
	private bool isFlowOnce = true;
	private bool isNoFlow;
	private bool isHeadFrontDonwOk;
	private int curMaxFlowDownHeadLenth;
	public int y_TopHight_Lenth = 60;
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
		Vector3 vector = Vector3.zero;
		Vector3 vector2 = Vector3.zero;
		for (int k = g_width - 1, num = g_width / 2; k >= num; k--)
		{
			int num2 = y * g_width + g_width - 1 - k;
			vector = this.BaseT_vertices[num2];
			float t = (k - num) * 1f / (g_width / 2f);
			vector2 = this.getBezier(backP, t);
			vector.x = vector2.z;
			vector.y = vector2.y * heightScale;
			this.t_vertices[num2] = vector;
		}
		for (int l = g_width / 2 - 1; l >= 0; l--)
		{
			int num3 = y * g_width + g_width - 1 - l;
			vector = this.BaseT_vertices[num3];
			float t2 = l * 1f * (2f / g_width);
			vector2 = this.getBezier(frontP, t2);
			vector.x = vector2.z;
			vector.y = vector2.y * heightScale;
			this.t_vertices[num3] = vector;
		}
		return this.t_vertices[y * g_width + g_width / 2];
	}
	private void InitOceanTagentDir()
	{
		if (this.shoudWaveHeighInit)
		{
			this.waveHeightIndex = 0;
			for (int i = g_width - 1, num = g_width / 2; i >= num; i--)
			{
				float t = (i - num) * 1f / (g_width / 2f);
				this.initOceanTagentDir(this.waveHeightIndex++, this.getBezier(this.bp, t));
			}
			for (int j = g_width / 2 - 1; j >= 0; j--)
			{
				float t2 = j * 1f * (2f / g_width);
				this.initOceanTagentDir(this.waveHeightIndex++, this.getBezier(this.fp, t2));
			}
			this.shoudWaveHeighInit = false;
		}
	}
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
		Vector3 vector = Vector3.zero;
		Vector3 vector2 = Vector3.zero;
		if (this.shoudWaveHeighInit)
		{
			this.waveHeightIndex = 0;
		}
		for (int k = g_width - 1, num = g_width / 2; k >= num; k--)
		{
			int num2 = y * g_width + g_width - 1 - k;
			vector = this.BaseT_vertices[num2];
			float t = (k - num) * 1f / (g_width / 2f);
			vector2 = this.getBezier(backP, t);
			vector.x = vector2.z;
			vector.y = vector2.y * heightScale;
			this.t_vertices[num2] = vector;
		}
		for (int l = g_width / 2 - 1; l >= 0; l--)
		{
			int num3 = y * g_width + g_width - 1 - l;
			vector = this.BaseT_vertices[num3];
			float t2 = l * 1f * (2f / g_width);
			vector2 = this.getBezier(frontP, t2);
			vector.x = vector2.z;
			vector.y = vector2.y * heightScale;
			this.t_vertices[num3] = vector;
		}
		int num4 = (int)(this.fpProcess * (g_width / 2f));
		int num5 = (int)(this.bpProcess * (g_width / 2f)) + g_width / 2;
		int num6 = num5 - num4;
		Vector3 posState = this.getPosState(this.fP_start[this.fP_start.Length - 1], this.tp, process, true);
		Vector3 vector3 = new Vector3(posState.z, posState.y * heightScale, this.t_vertices[y * g_width + g_width - 1 - num4].z);
		this.topP[0] = this.t_vertices[y * g_width + g_width - 1 - num4];
		this.topP[1] = vector3;
		this.topP[2] = this.t_vertices[y * g_width + g_width - 1 - num5];
		for (int m = num4; m <= num5; m++)
		{
			int num7 = y * g_width + g_width - 1 - m;
			float t3 = (m - num4) * 1f / num6;
			vector2 = this.getBezier(this.topP, t3);
			this.t_vertices[num7] = vector2;
		}
	}
	public override void updateWaveStandUp(float process)
	{
		this.isNoFlow = false;
		this.isHeadFrontDonwOk = false;
		for (int i = 0; i < g_height; i++)
		{
			this.dynamicWaveStandUp(i, process, WaveFrontHeightScale[i] * this.WaveBackHeightScale[i]);
		}
	}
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
	private Vector3 getPosState(Vector3 start, Vector3 end, float process, bool isHasGravity)
	{
		process = Mathf.Clamp01(process);
		float num = 1f;
		if (isHasGravity)
		{
			num = process * process;
		}
		else
		{
			num = process;
		}

		Vector3 vector = end - start;
		return start + new Vector3(vector.x, vector.y * num, vector.z * process);
	}
	private int getCmn(int m, int n)
	{
		int num = 1;
		if (n == 0)
		{
			return num;
		}
		for (int i = n + 1; i <= m; i++)
		{
			num *= i;
		}
		for (int j = 2; j <= m - n; j++)
		{
			num /= j;
		}
		return num;
	}
	private float getPow(float x, int cnt)
	{
		float num = 1f;
		for (int i = 0; i < cnt; i++)
		{
			num *= x;
		}
		return num;
	}
	private Vector3 getBezier(Vector3[] pos, float t)
	{
		int num = pos.Length;
		Vector3 vector = Vector3.zero;
		for (int i = 0; i < num; i++)
		{
			vector += this.getCmn(num - 1, i) * this.getPow(t, i) * this.getPow(1f - t, num - 1 - i) * pos[i];
		}
		return vector;
	}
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
		Vector2 vector = new Vector2(1f / (this.g_width - 1f), 1f / (this.g_height - 1f));
		this.t_vertices = new Vector3[this.g_height * this.g_width];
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
				int num = j * this.g_width + k;
				Vector3 a = new Vector3(k, 0f, j);
				this.BaseT_vertices[num] = Vector3.Scale(this.sizeScale, a);
				if (j < this.y_pos - this.waveHeadDownLenth)
				{
					this.BaseT_vertices[num].z = this.BaseT_vertices[num].z * 3f - 2f * (this.y_pos - this.waveHeadDownLenth) * this.sizeScale.z;
				}
				else if (j > this.y_pos + this.waveHeadDownLenth)
				{
					this.BaseT_vertices[num].z = this.getChangedLocalZ(j) * this.sizeScale.z;
				}
				this.uv[j * this.g_width + k] = Vector2.Scale(new Vector2(k, j), vector);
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
	private void initWaveHeightScale(float curXHeight)
	{
		for (int i = 0; i < this.g_height; i++)
		{
			WaveFrontHeightScale[i] = this.getWaveHeightScale(i, curXHeight);
		}
	}
	private float getMaxForwardLenth()
	{
		return this.curWaveHeadOffset + this.curWaveStateMaxX + this.waveHeadDownLenth * this.flowDownShapeDistanceScale;
	}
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
		Vector3 vector = this.dynamicDraw(y, WaveFlowHeadDownProcess, WaveFrontHeightScale * waveBackHeightScale);
		this.updateWaveParticle(vector, WaveFlowHeadDownProcess);
		return vector;
	}
	private void updateWaveParticle(Vector3 ans,float WaveFlowHeadDownProcess)
	{
		if (waveDownParticles == null) return;
		int index = (int)((ans.z+48)/16);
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
		this.waveMaxHeightMoveSpeed = Mathf.PI / (this.WaveFlowDownTime + this.WaveFlowDownSecondStepTime);
	}
	private float getWaveMaxHeight(float time, float y, float z, float yScale)
	{
		float num = this.waveMaxHeightMoveSpeed * time + z * this.waveMaxHeightXFactor + this.waveHeightMoveOffset;
		return this.xHeight + (ZMyth.Sin(ZMyth.Cos(num) * Mathf.PI / 2f) + 1f) / 2f * this.waveMaxHeightFactor * yScale;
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
		this.FlowDownShaperP0 = new Vector2(this.flowDownShapeStartScale * lenth, this.getWaveFlowDownShape(this.flowDownShapeStartScale * lenth, lenth));
		this.FlowDownShaperP1 = new Vector2(lenth * this.flowDownShapeP1Scale, 0f);
		this.FlowDownShaperP2 = new Vector2(lenth * this.flowDownShapeDistanceScale, 0f);
	}
	private float getWaveFlowDownShape(float x, float lenth)
	{
		float num = Mathf.Cos(x / lenth * Mathf.PI / 2f);
		if (num >= 0f)
		{
			return Mathf.Sqrt(Mathf.Sqrt(num));
		}
		return 0f;
	}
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
	private int updateWaveMovingState2(int waveHeadStart, float endY, float waveHeadOffset, float _Scale, float downProcss)
	{
		int num = waveHeadStart;
		if (!this.isHeadFrontDonwOk)
		{
			this.isHeadFrontDonwOk = true;
			for (int i = 0; i < waveHeadStart; i++)
			{
				this.WaveYProcess[i] = Mathf.Lerp(this.WaveYProcess[i], 1f, Time.deltaTime * _Scale);
				this.FlushWaveProcessShape(i, this.WaveYProcess[i] * downProcss, this.WaveFrontHeightScale[i], false, this.waveMaxHeight[i], this.WaveBackHeightScale[i], 1f);
				if (this.WaveYProcess[i] * downProcss <= 1f - ZMyth.Eps)
				{
					this.isHeadFrontDonwOk = false;
				}
			}
		}
		for (int j = waveHeadStart, num2 = Mathf.Min(this.g_height, Mathf.CeilToInt(endY)); j < num2; j++)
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
				num = Mathf.Max(j, num);
			}
		}
		return num;
	}
	private Vector3 getBerierPos(Vector3 t0, Vector3 t1, Vector3 t2, Vector3 t3, float t)
	{
		float num = 1f - t;
		return num * num * num * t0 + 3f * t1 * t * num * num + 3f * t2 * t * t * num + t3 * t * t * t;
	}
	private Vector2 getBerierPos(Vector2 t0, Vector2 t1, Vector2 t2, float t)
	{
		float num = 1f - t;
		return num * num * t0 + 2f * t1 * num * t + t2 * t * t;
	}
	public override void updateWaveHeadFlow(float downProcss)
	{
		if (this.isNoFlow)
		{
			return;
		}
		float num = this.curWaveHeadOffset;
		this.waveHeadOffset = num;
		if (this.waveMovingState == 0)
		{
			this.addWaveHeadFlow();
		}
		else
		{
			float num2 = Mathf.Clamp01((Time.time - this.curWaveState.z) / (this.WaveFlowDownTime + this.WaveFlowDownSecondStepTime));
			this.waveHeadOffset = num - num2 * this.curWaveState.x;
			int num3 = Mathf.Max(0, Mathf.CeilToInt(this.waveHeadOffset));
			float num4 = this.waveHeadOffset + this.curWaveState.x + this.waveHeadDownLenth * this.flowDownShapeDistanceScale;
			if (this.waveMovingState == 1)
			{
				this.curMaxFlowDownHeadLenth = num3;
				this.updateWaveMovingState1(num3, num4, num, downProcss);
				if (Time.time - this.curWaveState.z > this.WaveFlowDownTime)
				{
					this.waveMovingState = 2;
					this.deltaTime = 0f;
				}
			}
			else if (this.waveMovingState == 2)
			{
				num3 = Mathf.Max(num3, this.curMaxFlowDownHeadLenth);
				this.curMaxFlowDownHeadLenth = this.updateWaveMovingState2(num3, num4, this.curWaveState.x + this.waveHeadOffset, this.recoverSpeedDamp, downProcss);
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
	private void updateWaveMovingState1(int startY, float endY, float moveProcess, float downProcss)
	{
		float num = Mathf.Clamp01((Time.time - this.curWaveState.z) / this.WaveFlowDownTime);
		num *= num;
		int num2 = Mathf.Min(Mathf.CeilToInt(moveProcess + this.curWaveStateMaxX + this.flowDownShapeDistanceScale * this.waveHeadDownLenth), this.g_height);
		int num3 = -1;
		Vector2 start = new Vector2(startY, 1f);
		Vector2 vector = new Vector2(0f, 1f);
		Vector2 vector2 = new Vector2(startY + this.curWaveState.x, num);
		for (int i = startY; i < num2; i++)
		{
			if (i <= startY + this.curWaveState.x)
			{
				float waveFlowDownShaper = this.getWaveFlowDownShaper(i - this.waveHeadOffset, this.waveHeadDownLenth);
				float waveFlowDownShaper2 = this.getWaveFlowDownShaper(i - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * num;
				if (waveFlowDownShaper2 >= waveFlowDownShaper)
				{
					num3 = i;
					vector = new Vector2(num3, waveFlowDownShaper2);
					float x = (startY + this.curWaveState.x) * num + num3 * (1f - num);
					float num4 = (startY + num3) / 2;
					vector2 = new Vector2(x, this.getWaveFlowDownShaper(x - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * num);
					start = new Vector2(num4, this.getWaveFlowDownShaper(num4 - this.waveHeadOffset, this.waveHeadDownLenth));
					break;
				}
			}
		}
		for (int j = startY; j < num2; j++)
		{
			if (num3 == -1)
			{
				if (j <= endY)
				{
					float waveFlowDownShaper3 = this.getWaveFlowDownShaper(j - this.waveHeadOffset, this.waveHeadDownLenth);
					float waveFlowDownShaper4 = this.getWaveFlowDownShaper(j - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * num;
					if (waveFlowDownShaper4 >= waveFlowDownShaper3)
					{
						this.WaveYProcess[j] = waveFlowDownShaper4;
						this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], num);
					}
					else
					{
						this.WaveYProcess[j] = waveFlowDownShaper3;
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
				else if (j <= vector2.x)
				{
					float y = this.getBerierPos(start, vector, vector2, (j - start.x) * 1f / (vector2.x - start.x)).y;
					this.WaveYProcess[j] = y;
					this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
				}
				else
				{
					this.WaveYProcess[j] = this.getWaveFlowDownShaper(j - this.waveHeadOffset - this.curWaveState.x, this.waveHeadDownLenth) * num;
					this.FlushWaveProcessShape(j, this.WaveYProcess[j] * downProcss, this.WaveFrontHeightScale[j], false, this.waveMaxHeight[j], this.WaveBackHeightScale[j], 1f);
				}
			}
		}
	}
	public override float getWaveHeadOffsetDis()
	{
		return this.waveHeadOffset * this.sizeScale.z;
	}
	public override float getPlayerZAngle(float posZ)
	{
		float posZ2 = (posZ - this.OceanPos.z) / this.sizeScale.z;
		float noChangedLocalZ = this.getNoChangedLocalZ(posZ2);
		float num = noChangedLocalZ - this.curMaxForwardLenth;
		if (num < 0f)
		{
			return 0f;
		}
		return -Mathf.Clamp01(num / (this.g_height_front - this.curMaxForwardLenth)) * maxZAngle;
	}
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

	private void initWaveHeightScaleInfo(float curXHeight)
	{
		if (!this.isInitedHeightScale)
		{
			this.curMaxForwardLenth = this.getMaxForwardLenth() + 5f;
			float num = this.g_height_front - this.curMaxForwardLenth;
			this.WaveHeightScaleA = curXHeight / num / num;
			this.isInitedHeightScale = true;
		}
	}
	
	public float getWaveHeightScale(float _localZ, float curXHeight)
	{
		this.initWaveHeightScaleInfo(curXHeight);
		float num = _localZ - this.curMaxForwardLenth;
		if (num < 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01((-1f * this.WaveHeightScaleA * num * num + curXHeight) / curXHeight);
	}
	private int getZIndex(float z)
	{
		int num = (int)this.getNoChangedLocalZ(z / this.sizeScale.z);
		if (num < 0)
		{
			num = 0;
		}
		else if (num >= this.UpEdge.Length - 1)
		{
			num = this.UpEdge.Length - 2;
		}
		return num;
	}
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
	public float getWaveBackHeightScale(float y)
	{
		float num = 1f;
		float num2 = this.y_pos - this.waveHeadDownLenth;
		if (y < num2)
		{
			float num3 = Mathf.Clamp01(1f - y / num2);
			num = 1f - num3 * num3;
		}
		return num;
	}
	public override void updateWaveMaxHeight()
	{
		float num = -100f;
		for (int i = 0; i < this.g_height; i++)
		{
			num = 100f;
			int num2 = 0;
			int num3 = -1;
			int num4 = -1;
			for (int j = 0; j < this.g_width; j++)
			{
				int num5 = i * this.g_width + j;
				if (this.t_vertices[num5].x > this.maxHeightBackXOffset && num3 == -1)
				{
					num3 = num5;
				}
				if (this.t_vertices[num5].x > this.maxHeightfrontXOffset && num4 == -1)
				{
					num4 = num5;
				}
				if (Mathf.Abs(this.t_vertices[num5].x) < num)
				{
					num = Mathf.Abs(this.t_vertices[num5].x);
					num2 = num5;
				}
			}
			this.UpEdge[i] = num2 - this.g_width * i;
			this.waveMaxHeight[i] = this.getWaveMaxHeight(Time.time, this.t_vertices[num2].y, this.t_vertices[num2].z, WaveFrontHeightScale[i] * this.WaveBackHeightScale[i] * this.curStandUpProcess) * this.curStandUpProcess * this.curStandUpProcess * WaveFrontHeightScale[i] * this.WaveBackHeightScale[i];
			
			float heightOffset = this.waveMaxHeight[i] - this.t_vertices[num2].y;
			if (num3 != -1 && num4 != -1)
			{
				for (int k = num3; k < num4; k++)
				{
					float t = 1f;
					if (k < num2)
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
		float num = x - this.OceanPos.x;
		int zIndex = this.getZIndex(z);
		if (num < 0f)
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
	public override float getCurHeightXScale()
	{
		return 1f - this.xScale;
	}
	public override float getRealPlayerHeight(float _x, float _z, bool isBack = false)
	{
		this.OceanPos = this.oceanTransform.position;
		float num = _x - this.OceanPos.x;
		float num2 = _z - this.OceanPos.z;
		this.zIndex = this.getZIndex(num2);
		float num3 = this.WaveFrontHeightScale[this.zIndex];
		int num4 = Mathf.CeilToInt(this.getMaxForwardLenth());
		if (this.zIndex < num4)
		{
			this.zIndex = num4;
		}
		else
		{
			num3 = 1f;
		}
		int num5 = this.getIndex(num, this.zIndex);
		this.xIndex = num5 - this.zIndex * this.g_width;
		int num6 = num5;
		int num7 = num5 + this.g_width;
		int num8 = num5 + 1;
		int num9 = num5 + this.g_width + 1;
		float num10 = 0f;
		this.xScale = 0f;
		float num11 = 0f;
		if (num6 >= 0 && num9 < this.t_vertices.Length)
		{
			num11 = this.t_vertices[num7].z - this.t_vertices[num6].z;
		}
		else if (num6 < 0)
		{
			num6 = 0;
			num9 = this.g_width + num6;
		}
		else
		{
			num9 = this.t_vertices.Length - 1;
			num6 = num9 - this.g_width;
		}
		if (Mathf.Abs(num11) < ZMyth.Eps)
		{
			num10 = 1f;
		}
		else
		{
			num10 = (num2 - this.t_vertices[num6].z) / num11;
		}
		Vector3 vector = this.t_vertices[num6] + (this.t_vertices[num7] - this.t_vertices[num6]) * num10;
		Vector3 vector2 = this.t_vertices[num8] + (this.t_vertices[num9] - this.t_vertices[num8]) * num10;
		num11 = vector.x - vector2.x;
		if (Mathf.Abs(num11) < ZMyth.Eps)
		{
			this.xScale = 1f;
		}
		else
		{
			this.xScale = Mathf.Clamp01((num - vector2.x) / num11);
		}
		return (vector2.y + (vector.y - vector2.y) * this.xScale) * num3 + this.OceanPos.y;
	}
}
