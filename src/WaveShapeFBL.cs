/*
 * Builds and animates a grid of ocean vertices in which each row carries a breaking wave. Going
 * forward along a row there is flat water, a parabolic back, a hyperbolic up-slope that folds
 * over, and a down-slope in front of the crest, with a cubic Bezier bridge joining the up-slope
 * and the down-slope. initWaveShape must run first: it lays out the z-stretched base grid in
 * BaseT_vertices, allocates the per-row arrays and calls addBigWave, which fits the curve
 * coefficients and rebuilds every row once through FlushWaveProcessShape into t_vertices. Later
 * calls to updateWaveHeadFlow step a cycle of states 0, 1, 2 and back to 0, writing WaveYProcess
 * per row and rebuilding only the affected rows. updateWaveMaxHeight moves one crest vertex per
 * row over time, and the player queries map world positions back to rows through getZIndex and
 * interpolate t_vertices along UpEdge.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class WaveShapeFBL : WaveShapeSource
{
    /// <summary>
    /// Column indices of the Bezier end points in the row being rebuilt. FlushWaveProcessShape
    /// resets both to -1 for each row, and adjustDownWaveLink only bridges when both were found.
    /// </summary>
    private int p0Index;//贝塞尔点P0 下标
    private int p3Index;//贝塞尔点P3 下标

    /// <summary>
    /// p0 lies on the down-slope and p3 on the folded-back up-slope. p1 and p2 are the inner
    /// control points; adjustDownWaveLink lifts them to the crest height.
    /// </summary>
    private Vector3 p0;//贝塞尔点P0
    private Vector3 p1;//贝塞尔点P1
    private Vector3 p2;//贝塞尔点P2
    private Vector3 p3;//贝塞尔点P3

    /// <summary>
    /// With waveBackA = -waveBackC / xWidth², getWaveBackY equals waveBackC at the crest (x = 0)
    /// and zero at x = ±xWidth. For example, C = 10 and xWidth = 5 give 7.5 at x = -2.5.
    /// </summary>
    private float waveBackC;//二次函数脊背高度
    private float waveBackA;//二次函数脊背高度
    /// <summary>
    /// The up-slope is y = waveUpK / (x - waveUpA) + waveUpB, where waveUpB is chosen so the curve
    /// passes through the crest height at x = 0.
    /// </summary>
    private float waveUpA;//二次函数上坡高度
    private float waveUpB;//二次函数上坡高度

    /// <summary>
    /// Same hyperbola form as the up-slope but built with waveDownK; getWaveDownShape2 evaluates
    /// it, and it also equals the crest height at x = 0.
    /// </summary>
    private float waveDownA;//二次函数下坡高度
    private float waveDownB;//二次函数下坡高度

    public bool isAddWave = true;//是否增加水波
    public float waveUpK = 56;//水波上坡Y偏移值
    public float waveUpWidth = 48;//水波上坡宽度

    public float headThickScale = 0.3f;//水波头部比例平坦值，数值越小，头部越平坦

    public float SinScale = 0.75f;//水波上坡和下坡sin函数变化比例，数值越小，上坡和下坡在一起时的距离越近

    /// <summary>
    /// bb and cc are the vertex of the parabola in getWaveDownShape, which FlushWaveShapeParameters
    /// fits so that it reaches zero at the crest height.
    /// </summary>
    public float bb = 14.3f;//下坡2 的正弦函数变换极值 b值
    public float cc = -5.4f;//下坡2 的正弦函数变换极值 c值

    /// <summary>
    /// WaveFrontDownA is that parabola's curvature. WaveFrontDownW is its value at zero and serves
    /// as the slope of the linear down-slope in the yiyuanerciFunction kind.
    /// </summary>
    private float WaveFrontDownA;
    private float WaveFrontDownW;

    public float waveHeadProcess = 1;//水坡头部坡度变换比例
    public float waveHeadDownLenth = 11;//水波头部坡度变化长度
    public float maxWaveThick = 3;//水波背上坡和下坡的厚度
    public float bezierMaxUpProcess = 0.5f;//贝塞尔点P2最高点在上坡最高点的的处理比例；0：上坡最高点，1：水波的最高点
    public float bezierMaxDownDis = 8;//贝塞尔点P0 到水波贝塞尔开始计算点的距离
    public float bezierP2XOffsetxProcess = 0.5f;

    public int g_height_front = 120;//波浪前部分实际高度
    /// <summary>
    /// x is world width per column, y is the raw height size and z is world depth per row.
    /// getZIndex and getPlayerZAngle divide by z to return to row units.
    /// </summary>
    private Vector3 sizeScale = new Vector3();//实际长度和顶点比例

    private int g_height;
    private int g_width;
    private Bounds bounds;
    public float y_pos = 40;//水波背的位置，坐标系的位置

    public int xPos = 28;//水波背的位置，局部坐标位置

    public WaveDownShapeKind waveDownShapeKind;//水波头部下降的方式0：相对原来水平面是倍数减法；1：相对原来水平面是一次函数
    /// <summary>
    /// Distances in front of the crest are multiplied by this factor, so one column step there
    /// covers 3.2 units of the down-slope curve.
    /// </summary>
    private float xExtendScale = 3.2f;//波浪头部向右伸展的因子

    public float waveMaxHeightFactor = 3f;//水波走动时最高点和最低点的处理因子，
    public float waveMaxHeightXFactor = 0.04f;//水波走动时最高点和最低点的处理因子，X增加比例
    public float waveDownK = 180;//水波下降的时候的第二个拆线点因子
    /// <summary>
    /// Per-row crest heights from getWaveMaxHeight. They are passed as curXheight into
    /// FlushWaveProcessShape and interpolated by getCurTopHeight.
    /// </summary>
    private float[] waveMaxHeight;//水波走动时最高点数组，用来处理点位于当前水波的状态（前部分或者后面部分）

    /// <summary>
    /// Per-row factor from getWaveBackHeightScale: 0 at row 0, rising to 1 at row y_pos -
    /// waveHeadDownLenth.
    /// </summary>
    private float[] WaveBackHeightScale;//水波背的高度比例
    /// <summary>
    /// The z of column 0 of each row, recorded by addBigWave in row order and searched by
    /// getCurTopHeight.
    /// </summary>
    private float[] waveZPosition;//水波的局部Z坐标数组，用以快速查找用途
    private float waveMaxHeightMoveSpeed = 1;//水波走动数值因子
    public float waveHeightMoveOffset;//水波走动数值因子

    private Vector2 FlowDownShaperP0;
    private Vector2 FlowDownShaperP1;
    private Vector2 FlowDownShaperP2;
    public float downOffsetShake = 1;//下降的时候的抖动情况
    public float timeScaleShake = 20;//下降的时候，抖动频率
    public float WaveFlowDownTime = 1;//水波走动的时间
    public float WaveFlowDownSecondStepTime = 2.4f;//水波回复到静止状态的时间
    /// <summary>
    /// addWaveHeadFlow sets x to curWaveStateMaxX (the distance the head travels), y to
    /// waveHeadDownLenth and z to Time.time at the start of the cycle.
    /// </summary>
    private Vector3 curWaveState;//水波当前走动状态，（水波滑动状态，水波总的长度，开始时间）
    public float flowDownShapeDistanceScale = 1.7f;//水波走动处理波形的距离限制
    public float flowDownShapeStartScale = 0.75f;//做贝塞尔得顶点b0放置点
    public float flowDownShapeP1Scale = 1.2f;//贝塞尔点b1的放置点
    /// <summary>
    /// The last column whose point collapsed onto the crest x in the limit row. updateWaveMaxHeight
    /// uses it as the crest column and as UpEdge for rows at or past the forward limit.
    /// </summary>
    private int SamePointEndIndex = 0;//相同的Z平面最上的点
    private int SamePointY;//发生和最下的点平移的行数
    public float curWaveHeadOffset = 24;//水波走动位置
    public float recoverSpeedDamp = 8;//水波恢复原状态的速度阻力因子

    public float lenth;//水波长度
    private float curWaveStateMaxX;//水波最大走动状态
    /// <summary>
    /// Set once by initWaveHeightScaleInfo to getMaxForwardLenth() + 5. Rows before it keep full
    /// height scale and zero tilt.
    /// </summary>
    private float curMaxForwardLenth = -1000000;

    public int y_TopHight_Lenth = 60;//海平面做的位置到海水和天空的界限

    /// <summary>
    /// 0 is idle (a new flow starts on the next update), 1 is the head being pulled forward, 2 is
    /// rows easing back.
    /// </summary>
    public int waveMovingState = 0;//水波走动中状态

    /// <summary>
    /// Counts only the seconds spent in state 2; it is reset when state 1 ends.
    /// </summary>
    private float deltaTime;//计时器，走动时+ 恢复静止过程中恢复 计时器
    /// <summary>
    /// The row where the flow profile is anchored, recomputed on every updateWaveHeadFlow call.
    /// </summary>
    private float waveHeadOffset;//计算属性水波位置
    private bool isWaveHeightInited = false;//是否初始化波形
    private float maxZAngle = 5;//波浪头部的发生z轴的旋转角度
    private bool isInitedHeightScale = false;//是否初始化过缩放相关因子
    /// <summary>
    /// Curvature of the front height falloff, fixed by initWaveHeightScaleInfo.
    /// </summary>
    private float WaveHeightScaleA;//水波前头部的缩放因子

    /// <summary>
    /// Both stretch factors feed getChangedLocalZ for the base grid and getNoChangedLocalZ for
    /// queries, so the two mappings stay inverse only while these keep the same values.
    /// </summary>
    public float stretchWaveWidthScale = 2;//垂直方向拉伸比例
    public float stretchWaveFrontScale = 10;//垂直方向前部分拉伸比例

    public override void initWaveShape(Vector3[] _BaseT_vertices, Vector2[] _uv, Vector3 _size, int _g_width, int _g_height)
    {
        this.size = _size;
        this.uv = _uv;
        this.g_width = _g_width;
        this.g_height = _g_height;
        // WaveYProcess starts at 1 (the full, unflowed shape) for every row. UpEdge starts at the
        // middle column until a rebuild finds the real down-slope edge.
        WaveYProcess = new float[g_height];
        UpEdge = new int[g_height];

        for (int i = 0; i < g_height; i++)
        {
            UpEdge[i] = g_width / 2;
        }
        for (int i = 0, j = WaveYProcess.Length; i < j; i++)
        { //相同水平面波形一样
            WaveYProcess[i] = 1;
        }
        //各个点的比例信息
        WaveFrontHeightScale = new float[g_height];

        // UV step chosen so that column g_width - 1 and row g_height - 1 map to exactly 1.
        Vector2 scale = new Vector2(1 / (g_width - 1.0f), 1 / (g_height - 1.0f));
        initFlowDownShapeBerierP(waveHeadDownLenth);
        this.BaseT_vertices = _BaseT_vertices;
        this.t_vertices = new Vector3[g_height * g_width];
        // Distance in rows the head travels per flow cycle. With waveHeadDownLenth = 11 and lenth
        // = 0 it is 17.6.
        curWaveStateMaxX = waveHeadDownLenth * 16 / 10 - lenth;

        // Every base vertex is its (column, 0, row) scaled by this vector, so it must be set
        // before the grid loop.
        sizeScale = new Vector3(size.x / (g_width - 1.0f), size.y, size.z / (g_height - 1.0f));

        // Must come before the loop, which writes into waveMaxHeight and WaveBackHeightScale.
        initWaveMaxHeight();

        for (int i = 0; i < g_height; i++)
        {
            WaveBackHeightScale[i] = getWaveBackHeightScale(i);
            for (int j = 0; j < g_width; j++)
            {
                int index = i * g_width + j;
                Vector3 v = new Vector3(j, 0, i);
                BaseT_vertices[index] = Vector3.Scale(sizeScale, v);
                // Rows behind the back are spread out threefold around boundary row b = y_pos -
                // waveHeadDownLenth, and row b stays fixed, since z' = 3z - 2b. With b = 29, row
                // 20 moves to 2 in row units; getNoChangedLocalZ inverts this.
                if (i < (y_pos - waveHeadDownLenth))
                {//当前点在水平静止区域
                    BaseT_vertices[index].z = BaseT_vertices[index].z * 3 - 2 * (y_pos - waveHeadDownLenth) * sizeScale.z;
                }
                else if (i > (y_pos + waveHeadDownLenth))
                {//当前点在水波背的部分
                    BaseT_vertices[index].z = getChangedLocalZ(i) * sizeScale.z;
                }
                uv[i * g_width + j] = Vector2.Scale(new Vector2(j, i), scale);
                // All columns of a row share one z, so repeating this for each column gives the
                // same value.
                waveMaxHeight[i] = getWaveMaxHeight(Time.time, BaseT_vertices[index].z, WaveBackHeightScale[i]);
            }
        }
        // addBigWave needs sizeScale, the arrays above and waveMaxHeight to be ready.
        addBigWave(xPos);
    }

    private void FlushWaveShapeParameters(float curXheight, float _waveUpK)
    {
        waveBackC = curXheight;
        waveBackA = -1.0f * waveBackC / (xWidth * xWidth);
        //上坡
        float a = -1.0f * curXheight;
        float b = waveUpWidth * curXheight - 2.0f * _waveUpK;
        float c = waveUpWidth * _waveUpK;
        waveUpA = (-1.0f * b - Mathf.Sqrt(b * b - 4.0f * a * c)) / 2.0f / a;
        // B = h + K/A makes K/(0 - A) + B equal h, so both slopes meet the back parabola's peak at
        // x = 0.
        waveUpB = curXheight + _waveUpK / waveUpA;
        //下坡
        b = waveUpWidth * curXheight - 2.0f * waveDownK;
        c = waveUpWidth * waveDownK;
        waveDownA = (-1.0f * b + Mathf.Sqrt(b * b - 4.0f * a * c)) / 2.0f / a;
        waveDownB = curXheight + waveDownK / waveDownA;

        // A = -cc/(h - bb)², which gives getWaveDownShape(h) = 0 and getWaveDownShape(bb) = cc.
        WaveFrontDownA = -1 * cc / (curXheight - bb) / (curXheight - bb);
        WaveFrontDownW = WaveFrontDownA * bb * bb + cc;
        // adjustDownWaveLink gets copies of these and overwrites p1.y, p1.z and every part of p2,
        // so only p1.x = xPos survives from here.
        p1 = new Vector3(xPos, 0, 0);
        p2 = new Vector3(0, 0, 0);
    }

    private void updateWaveUpB(float scale, float curXheight)
    {
        // Refits only the up-slope on each row rebuild, with width waveUpWidth - scale·(2 +
        // ZMyth.Cos(5·Time.time)), so the front face changes with time. With scale = 0 the width
        // is exactly waveUpWidth. It uses the field waveUpK, not the value passed to
        // FlushWaveShapeParameters.
        float a = waveUpWidth - scale * 2 - scale * ZMyth.Cos(Time.time * 5);
        //上坡
        float a1 = -1.0f * curXheight;
        float b1 = a * curXheight - 2.0f * waveUpK;
        float c1 = a * waveUpK;
        waveUpA = (-1.0f * b1 - Mathf.Sqrt(b1 * b1 - 4.0f * a1 * c1)) / 2.0f / a1;
        waveUpB = curXheight + waveUpK / waveUpA;
    }
    /// <summary>
    /// 初始化波浪走动时候高度初始化
    /// </summary>
    private void initWaveMaxHeight()
    {
        waveMaxHeight = new float[g_height];
        waveZPosition = new float[g_height];
        WaveBackHeightScale = new float[g_height];
        // The phase speed is chosen so delta advances by π over one full flow cycle. With the
        // defaults 1 + 2.4 = 3.4 s this is about 0.924 rad/s.
        waveMaxHeightMoveSpeed = (float)Math.PI / (WaveFlowDownTime + WaveFlowDownSecondStepTime);
    }

    /// <summary>
    /// 获取波浪走动波形的最大值，可以调整dela值来调整波形的大小
    /// </summary>
    /// <param name="z"></param>
    /// <param name="yScale">波浪背的Y坐标缩放比例</param>
    /// <returns></returns>
    private float getWaveMaxHeight(float time, float z, float yScale)
    {
        // delta mixes time, depth and offset; because of z·waveMaxHeightXFactor, rows further out
        // lag in phase. The result is xHeight plus (ZMyth.Sin(ZMyth.Cos(delta)·π/2) +
        // 1)/2·waveMaxHeightFactor·yScale, so rows with yScale 0 stay at xHeight.
        float delta = waveMaxHeightMoveSpeed * time + z * waveMaxHeightXFactor + waveHeightMoveOffset;
        return xHeight + (ZMyth.Sin(ZMyth.Cos(delta) * (float)Math.PI / 2) + 1) / 2 * waveMaxHeightFactor * yScale;
    }
    /// <summary>
    /// Places the quadratic Bezier for the tail of the flow-down profile: it starts on the
    /// root-cosine curve at 0.75·lenth, has its control at (1.2·lenth, 0) and ends at (1.7·lenth,
    /// 0). With lenth = 11 it starts at x = 8.25 with height about 0.787, so the tail joins the
    /// cosine part without a jump.
    /// </summary>
    private void initFlowDownShapeBerierP(float lenth)
    {
        FlowDownShaperP0 = new Vector2(flowDownShapeStartScale * lenth, getWaveFlowDownShape(flowDownShapeStartScale * lenth, lenth));
        FlowDownShaperP1 = new Vector2(lenth * flowDownShapeP1Scale, 0);
        FlowDownShaperP2 = new Vector2(lenth * flowDownShapeDistanceScale, 0);
    }

    /// <summary>
    /// Returns the fourth root of cos(x/lenth·π/2): 1 at x = 0 and 0 at x = lenth. The root holds
    /// the value near 1 longer, e.g. x = lenth/2 gives 0.707, which becomes 0.917. A negative
    /// cosine returns 0, so Sqrt never sees a negative value.
    /// </summary>
    private float getWaveFlowDownShape(float x, float lenth)
    {
        float result = Mathf.Cos(x / lenth * (float)Math.PI / 2);
        if (result >= 0)
            return Mathf.Sqrt(Mathf.Sqrt(result));
        return 0;
    }

    /// <summary>
    /// Rebuilds row y of t_vertices from the flat base row and returns that row's highest vertex.
    /// WaveFlowHeadDownProcess (0 to 1) squeezes the front face horizontally, and curXheight is the
    /// crest height. Rows at or past getMaxForwardLenth() take the settled front shape; nearer rows
    /// take the breaking profile with shake, thickness and the Bezier bridge. When
    /// shoudWaveHeighInit is true, this row's down-slope points are stored as the world profile.
    /// </summary>
    protected override Vector3 FlushWaveProcessShape(int y, float WaveFlowHeadDownProcess, float WaveHeightProcess, bool shoudWaveHeighInit, float curXheight, float waveBackHeightScale = 1, float heightScale = 1)
    {
        // The scale argument ramps from 0 to 1 over the rows around waveHeadOffset +
        // curWaveState.x. With that sum at 40, row 35 gets 0, row 40 gets 0.5 and row 45 gets 1,
        // so rows behind the head keep the full up-slope width.
        updateWaveUpB(Mathf.Clamp01((y - waveHeadOffset - curWaveState.x + 5) / 10f), waveMaxHeight[y]);

        float WaveFrontHeadDownProccess = WaveFlowHeadDownProcess;
        // min_x stops the stored profile x values from ever decreasing; starting at float.MinValue
        // lets the first point through.
        float min_x = float.MinValue;
        if (shoudWaveHeighInit)
        {
            waveHeightIndex = 0;
        }
        p3Index = -1;
        p0Index = -1;
        // scale = 1 fixes the back compression at 3·curX + 2·xWidth, and w = xWidth/2 normalises
        // the thickness.
        float scale = 1;

        Vector3 cur_pos;
        Vector3 tempPos = Vector3.zero;
        float pre_para = 0;
        float w = xWidth / (scale + 1);
        float pre_x = 0;
        bool isNeedInit = true;

        for (int x = 0; x < g_width; x++)
        {
            float ydel = 0;

            cur_pos = BaseT_vertices[y * g_width + x]; //这里得到的是顶点在局部坐标系中的坐标，表扁平的水面

            // After this shift the crest tip is at curX = 0. Below -xWidth is flat water,
            // [-xWidth, 0) is back and up-slope, and 0 or more is the down-slope.
            float curX = cur_pos.x - xPos;//将坐标系的原点移到波浪最右边的尖点
            float t = 0;
            float tempMaxLenth = getMaxForwardLenth();
            if (y >= tempMaxLenth)
            {
                if (curX < (-1) * xWidth)
                {    //当前点在中后平面
                    t = 0;
                }
                else if (curX < 0)
                {      //当前点在波浪区域，开始建立波浪
                    // headScale is 1 on the limit row and 0 from one row further on, so only near
                    // the limit does the back compress. At 1, curX = -xWidth stays at -xWidth,
                    // curX = -2/3·xWidth maps to 0, and every column beyond it collapses onto the
                    // crest.
                    float headScale = Mathf.Clamp01(1 - (y - tempMaxLenth) / (1));
                    float head_x = curX * (1.0f + 2.0f * scale * headScale) + 2.0f * xWidth * scale * headScale;
                    if (head_x < 0)
                    {
                        ydel = getWaveBackY(head_x); //处理波浪头部下坡
                        ydel = limitY(head_x, ydel, curXheight);
                        cur_pos.y += ydel * WaveHeightProcess;
                        cur_pos.x = head_x + xPos;
                    }
                    else
                    {
                        // SamePointY takes the row of the first collapsed column.
                        // SamePointEndIndex ends as the last collapsed column, the one nearest
                        // curX = 0.
                        if (isNeedInit)
                        {
                            SamePointY = y;
                        }
                        SamePointEndIndex = x;
                        isNeedInit = false;
                        cur_pos.y += waveBackC * WaveHeightProcess;
                        cur_pos.x = xPos;
                    }
                }
                else if (curX >= 0)
                {
                    curX *= xExtendScale;
                    if (waveDownShapeKind == WaveDownShapeKind.beishujianfa)
                    {
                        ydel = getWaveDownShape2(curX);
                        cur_pos.y += ydel * WaveHeightProcess;
                        cur_pos.x = (curX + xPos);
                    }
                    else if (waveDownShapeKind == WaveDownShapeKind.yiyuanerciFunction)
                    {
                        // getWaveDownShape3 returns 0, so limitY leaves 0 except within ZMyth.Eps
                        // of the crest, where it gives the crest height.
                        ydel = getWaveDownShape3(curX);
                        ydel = limitY(curX, ydel, curXheight);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x = (curX + xPos);
                    }

                    if (shoudWaveHeighInit)
                    {
                        // Clamping to min_x keeps the recorded profile ordered by x for the
                        // FindMid lookups in getRealWaveDownShape2.
                        if (cur_pos.x < min_x)
                        {
                            cur_pos.x = min_x;
                        }
                        // Points are stored in world coordinates by adding OceanPos to the local
                        // position.
                        BaseBigWaveHeight[waveHeightIndex++] = new Vector2(cur_pos.x + OceanPos.x, cur_pos.y + OceanPos.y);
                        if (waveHeightIndex > 1)
                        {
                            // The vector points from the newer point back to the older one. The
                            // newest point copies the segment before it, so the last stored point
                            // always has a direction.
                            BaseBigWaveTagentDir[waveHeightIndex - 2] = new Vector3(BaseBigWaveHeight[waveHeightIndex - 2].x - BaseBigWaveHeight[waveHeightIndex - 1].x, BaseBigWaveHeight[waveHeightIndex - 2].y - BaseBigWaveHeight[waveHeightIndex - 1].y, 0);
                            BaseBigWaveTagentDir[waveHeightIndex - 1] = BaseBigWaveTagentDir[waveHeightIndex - 2];
                        }
                        if (waveHeightIndex > 1)
                        {
                            // Angle, in degrees, of the segment from the previous point to the
                            // newest one.
                            BaseBigWaveAngle[waveHeightIndex - 2] = Mathf.Rad2Deg * Mathf.Atan2(BaseBigWaveHeight[waveHeightIndex - 1].y - BaseBigWaveHeight[waveHeightIndex - 2].y, BaseBigWaveHeight[waveHeightIndex - 1].x - BaseBigWaveHeight[waveHeightIndex - 2].x);
                        }
                        // Once this is set, addBigWave passes false for all later rows, so only
                        // the first row reaching this branch defines the profile.
                        isWaveHeightInited = true;
                        min_x = Mathf.Max(min_x, cur_pos.x);
                    }
                }
            }
            else
            {
                float cur_wave_thick = 0;
                if (curX < (-1) * xWidth)
                {    //当前点在中后平面
                    ydel = 0;
                }
                else if (curX < 0)
                {      //当前点在波浪区域，开始建立波浪
                    // Uses the same 3·curX + 2·xWidth compression plus a shake of
                    // downOffsetShake·ZMyth.Cos(Time.time·timeScaleShake). With xWidth = 6 and no
                    // shake: curX = -6 stays -6 (back), -2 gives 6 (up-slope) and -1 gives 9,
                    // which folds over.
                    float cur_pre_x = curX * (1.0f + 2.0f * scale) + 2.0f * xWidth * scale + ZMyth.Cos(Time.time * (timeScaleShake)) * downOffsetShake;
                    if (cur_pre_x <= 0)
                    {
                        ydel = getWaveBackY(cur_pre_x); //处理波浪头部下坡
                        ydel = limitY(cur_pre_x, ydel, curXheight);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x = cur_pre_x + xPos;
                        // pre_para remembers the last column on the back; up-slope thickness is
                        // measured from it.
                        pre_para = x;
                    }
                    else if (cur_pre_x <= xWidth * scale)
                    {
                        cur_pre_x *= waveHeadProcess;
                        // Thickness grows linearly with the columns since the back:
                        // maxWaveThick/2·(x - pre_para)/(xWidth/2). With xWidth = 6 and thickness
                        // 3, two columns past the back give 1.
                        cur_wave_thick = getWaveThick((x - pre_para) / w, 1 - WaveFrontHeadDownProccess / heightScale);
                        //上坡
                        ydel = waveUpK / (cur_pre_x * WaveFrontHeadDownProccess - waveUpA) + waveUpB;
                        ydel = limitY(cur_pre_x, ydel, curXheight);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x = cur_pre_x * WaveFrontHeadDownProccess + xPos;
                        cur_pos.y -= cur_wave_thick;
                    }
                    else
                    {
                        // Past xWidth a column folds back: it mirrors the previous column's x
                        // about xWidth (2·xWidth - pre_x), so the lip curls over the face with a
                        // constant half thickness.
                        float new_pre_x = (2.0f * xWidth * scale - pre_x) * waveHeadProcess + ZMyth.Cos(Time.time * (timeScaleShake)) * downOffsetShake;
                        cur_wave_thick = maxWaveThick / 2;
                        //上坡
                        ydel = waveUpK / (new_pre_x * WaveFrontHeadDownProccess - waveUpA) + waveUpB - cur_wave_thick;
                        ydel = limitY(new_pre_x, ydel, curXheight);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x = new_pre_x * WaveFrontHeadDownProccess + xPos;

                        float limit = Mathf.Max(scale, .5f);
                        // Because scale is 1, limit·xWidth equals xWidth; the first folded column
                        // back inside it becomes p3.
                        if (p3Index == -1 && new_pre_x <= limit * xWidth)
                        {
                            p3Index = x; //贝塞尔曲线的p3需要从上坡这里开始
                            p3 = cur_pos;
                        }
                    }
                    // pre_x keeps this column's compressed x for the fold test of the next column.
                    pre_x = cur_pre_x;
                }
                ///// 波浪的下坡
                else if (curX >= 0)
                {        //这个是当前点的波浪头部，开始下坡
                    float temp = 1 - curX / xWidth;
                    curX *= xExtendScale;
                    if (waveDownShapeKind == WaveDownShapeKind.beishujianfa)
                    {
                        ydel = getWaveDownShape2(curX);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x = (curX + xPos);
                    }
                    else if (waveDownShapeKind == WaveDownShapeKind.yiyuanerciFunction)
                    {
                        // The linear drop gives height h·(1 - curX·WaveFrontDownW). Its x offset
                        // is the getWaveDownShape parabola at that height, times xExtendScale.
                        temp = 1 - curX * WaveFrontDownW;
                        ydel = temp * curXheight;
                        pre_para = getWaveDownShape(ydel);
                        cur_pos.y += ydel * waveBackHeightScale;
                        cur_pos.x += pre_para * xExtendScale;
                    }
                    // p0 sits bezierMaxDownDis ahead of the crest in stretched units, shortened by
                    // waveHeadProcess and the flow process.
                    float tempMax = bezierMaxDownDis * waveHeadProcess * WaveFrontHeadDownProccess;
                    if (p0Index == -1 && curX >= tempMax)
                    {
                        p0Index = x;
                        // UpEdge marks the last column before p0. getWaveXEdge, getPlayerHeight
                        // and getRealPlayerHeight use it as the border between back and front.
                        UpEdge[y] = x - 1;
                        // tempx is the previous column's stretched distance. Its height always
                        // comes from getWaveDownShape2, whatever the kind.
                        float tempx = (BaseT_vertices[y * g_width + x - 1].x - xPos) * xExtendScale;
                        float tempPosZ = getWaveDownShape2(tempx) * waveBackHeightScale;
                        float tempy = 0;
                        if (Mathf.Abs(curX) < ZMyth.Eps)
                        {
                            tempy = curXheight;
                        }
                        else if (tempPosZ > cur_pos.y)
                        {
                            // Linear interpolation at tempMax between (tempx, tempPosZ) and (curX,
                            // cur_pos.y). With tempx = 2 at height 10, curX = 6 at height 4 and
                            // tempMax = 4, it gives 7.
                            tempy = (tempMax - curX) / (tempx - curX) * (tempPosZ - cur_pos.y) + cur_pos.y;
                        }
                        else
                        {
                            tempy = cur_pos.y;
                        }
                        p0 = new Vector3(tempMax + xPos, tempy, cur_pos.z);
                    }
                }
            }

            if (cur_pos.y > tempPos.y)
            {
                tempPos = cur_pos;
            }
            t_vertices[y * g_width + x] = cur_pos;//本地坐标
        }
        // Must run after the whole row is written, because it overwrites the columns between p3
        // and p0.
        adjustDownWaveLink(y, p0Index, p0, p1, p2, p3Index, p3, curXheight, WaveFrontHeadDownProccess, waveBackHeightScale);
        return tempPos;
    }

    private float getCurMaxForwadLenth()
    {
        // Forward limit for the running cycle: waveHeadOffset + curWaveState.x +
        // 1.7·waveHeadDownLenth, which is where the flow-down profile reaches zero.
        return curWaveHeadOffset + curWaveState.x + waveHeadDownLenth * flowDownShapeDistanceScale;
    }

    //计算水波随着时间向前移动的最大距离
    private float getMaxForwardLenth()
    {
        // Same as above but with the fixed curWaveStateMaxX. With curWaveHeadOffset = 29, length
        // 11 and lenth = 0 it is 29 + 17.6 + 18.7 = 65.3; rows from here on use the front shape.
        return curWaveHeadOffset + curWaveStateMaxX + waveHeadDownLenth * flowDownShapeDistanceScale;
    }

    private void addWaveHeadFlow()
    {
        // A cycle can only start from the idle state, so a running cycle is never restarted
        // halfway.
        if (waveMovingState != 0)
        {
            return;
        }
        curWaveState.x = curWaveStateMaxX;
        curWaveState.y = waveHeadDownLenth;
        curWaveState.z = Time.time;
        waveMovingState = 1;
    }

    /// <summary>
    /// Advances the flow state machine once per call: state 0 starts a cycle, state 1 pulls the
    /// head forward over WaveFlowDownTime, and state 2 eases rows back until they recover. Only
    /// rows in the moving range are rebuilt.
    /// </summary>
    public override void updateWaveHeadFlow(float downProcss)
    {
        if (!isAddWave)
            return;
        float offsetx = curWaveHeadOffset;
        waveHeadOffset = offsetx;
        if (waveMovingState == 0)
        {
            addWaveHeadFlow();
        }
        else if (waveMovingState == 1)
        {//处于当前的水波向前拉的过程中
            // timeProcss spans both phases (3.4 s by default) and drives the head position.
            // headProccess spans only the first phase and is squared, so it starts slowly: at 0.5
            // s with WaveFlowDownTime = 1 it is 0.25.
            float timeProcss = Mathf.Clamp01((Time.time - curWaveState.z) / (WaveFlowDownTime + WaveFlowDownSecondStepTime));//此变量用来控制水波底部和头部
            float headProccess = Mathf.Clamp01((Time.time - curWaveState.z) / (WaveFlowDownTime));//此变量用来控制水波头部下坡，波头部的消失速度，它的值要大于timeProcss；
            headProccess = headProccess * headProccess;

            // The head moves back from curWaveHeadOffset by up to curWaveState.x rows over the
            // cycle.
            waveHeadOffset = offsetx - timeProcss * curWaveState.x;
            float tempMaxLenrh = waveHeadOffset + curWaveState.x + waveHeadDownLenth * flowDownShapeDistanceScale;

            // The row range runs from the head to the forward limit. The upper end is clamped to
            // g_height and the lower end to 0, so array indices stay valid.
            int WaveBackFrontIndex = Mathf.Min(Mathf.CeilToInt(offsetx + curWaveStateMaxX + flowDownShapeDistanceScale * waveHeadDownLenth), g_height);
            int WaveBackFrontStartIndex = Mathf.Max(0, Mathf.CeilToInt(waveHeadOffset));

            int xindex = -1;

            Vector2 startPoint = new Vector2(WaveBackFrontStartIndex, 1);
            Vector2 p0 = new Vector2(0, 1);
            Vector2 p1 = new Vector2(WaveBackFrontStartIndex + curWaveState.x, headProccess);
            // Compares the profile anchored at waveHeadOffset (cur_t) with the one anchored
            // curWaveState.x rows further and scaled by headProccess (cur_pre_t). The first row
            // where the shifted profile is at least as high becomes xindex.
            for (int j = WaveBackFrontStartIndex; j < WaveBackFrontIndex; j++)
            {//寻找到下坡第二部分拉到下坡第一部分的过程中，第一个交点的位置
                if (j <= (WaveBackFrontStartIndex + curWaveState.x))
                {
                    float cur_t = getWaveFlowDownShaper(j - waveHeadOffset, waveHeadDownLenth);
                    float cur_pre_t = getWaveFlowDownShaper(j - waveHeadOffset - curWaveState.x, waveHeadDownLenth) * headProccess;
                    if (cur_pre_t >= cur_t)
                    {
                        xindex = j;
                        p0 = new Vector2(xindex, cur_pre_t);
                        // x2 blends from xindex (headProccess = 0) to start + travel (headProccess
                        // = 1).
                        float x2 = (WaveBackFrontStartIndex + curWaveState.x) * headProccess + xindex * (1 - headProccess);
                        // Midpoint of the start row and xindex; both operands are int, so the
                        // division rounds down.
                        float y2 = (WaveBackFrontStartIndex + (xindex) * 1) / 2;
                        p1 = new Vector2(x2, getWaveFlowDownShaper(x2 - waveHeadOffset - curWaveState.x, waveHeadDownLenth) * headProccess);
                        startPoint = new Vector2(y2, getWaveFlowDownShaper(y2 - waveHeadOffset, waveHeadDownLenth));
                        break;
                    }
                }
            }
            for (int j = WaveBackFrontStartIndex; j < WaveBackFrontIndex; j++)
            {
                //初始化各个点的下坡比例数值
                if (xindex == -1)
                {
                    // With no crossing, each row takes whichever of the two profiles is higher.
                    if (j <= (tempMaxLenrh))
                    {
                        float cur_t = getWaveFlowDownShaper(j - waveHeadOffset, waveHeadDownLenth);
                        float cur_pre_t = getWaveFlowDownShaper(j - waveHeadOffset - curWaveState.x, waveHeadDownLenth) * headProccess;
                        if (cur_pre_t >= cur_t)
                        {
                            WaveYProcess[j] = cur_pre_t;
                            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1, headProccess);
                        }
                        else
                        {
                            WaveYProcess[j] = cur_t;
                            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1);
                        }
                    }
                    else
                    {
                        // Rows past the limit get process 0, which squeezes their face fully onto
                        // the crest.
                        WaveYProcess[j] = 0;          //下坡的下边沿
                        FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1, 1);
                    }
                }
                else
                {
                    if (j <= tempMaxLenrh)
                    {
                        // With a crossing, rows before startPoint follow the base profile, rows up
                        // to p1.x follow the quadratic Bezier from startPoint through p0 to p1,
                        // and later rows follow the shifted, scaled profile.
                        if (j < startPoint.x)
                        {
                            WaveYProcess[j] = getWaveFlowDownShaper(j - waveHeadOffset, waveHeadDownLenth);
                            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1);
                        }
                        else if (j <= p1.x)
                        {
                            // The Bezier parameter runs linearly from 0 to 1 over rows
                            // startPoint.x to p1.x, and only the curve's y is used.
                            float crrT = getBerierPos(startPoint, p0, p1, (j - startPoint.x) * 1.0f / (p1.x - startPoint.x)).y;
                            WaveYProcess[j] = crrT;
                            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1);
                        }
                        else
                        {
                            WaveYProcess[j] = getWaveFlowDownShaper(j - waveHeadOffset - curWaveState.x, waveHeadDownLenth) * headProccess;
                            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1);
                        }
                    }
                    else
                    {
                        WaveYProcess[j] = 0;          //下坡的下边沿
                        FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1);
                    }
                }
            }
            // After the first phase the state moves to 2, and deltaTime restarts to time the
            // recovery.
            if (Time.time - curWaveState.z > WaveFlowDownTime)
            {
                waveMovingState = 2;
                deltaTime = 0;
            }
        }
        else if (waveMovingState == 2)
        {
            float timeProcss = Mathf.Clamp01((Time.time - curWaveState.z) / (WaveFlowDownTime + WaveFlowDownSecondStepTime));

            waveHeadOffset = offsetx - timeProcss * curWaveState.x;

            // Eases the rows from the head to head + curWaveState.x back toward the full shape. It
            // returns true once all of them are above 0.95.
            bool isWaveInited = updateWaveMovingState2(waveHeadOffset, curWaveState.x + waveHeadOffset, recoverSpeedDamp);
            deltaTime += Time.deltaTime;


            // The state returns to 0 only after WaveFlowDownTime seconds or more in state 2 and
            // full recovery. The next call then starts a new cycle, so the cycles repeat while
            // isAddWave is true.
            if (deltaTime >= WaveFlowDownSecondStepTime && isWaveInited)
            {
                waveMovingState = 0;
            }
        }
    }
    /// <summary>
    /// The parameter waveHeadOffset hides the field of the same name; here it is the end row of the
    /// eased range. Each call moves a row toward its target by Time.deltaTime·_Scale of the gap,
    /// e.g. 12.8% per frame at 0.016 s and _Scale = 8.
    /// </summary>
    private bool updateWaveMovingState2(float waveHeadStart, float waveHeadOffset, float _Scale)
    {
        bool waveInited = true;
        for (int j = Mathf.CeilToInt(waveHeadStart); j < waveHeadOffset; j++)
        {
            // Rows already within ZMyth.Eps of 1 are neither changed nor rebuilt.
            if (WaveYProcess[j] <= 1 - ZMyth.Eps)
            {
                WaveYProcess[j] = Mathf.Lerp(WaveYProcess[j], 1, Time.deltaTime * _Scale);
                FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1, 1);
                if (WaveYProcess[j] <= 0.95f)
                {
                    waveInited = false;
                }
            }
        }
        // The second range runs from the end of the eased range to the forward limit. Rows there
        // follow the profile anchored at that end, and rows beyond 1.7·waveHeadDownLenth are set
        // to 0.
        int p_StartIndex = Mathf.Max(0, Mathf.CeilToInt(waveHeadOffset));
        int p_EndIndex = Mathf.Min(g_height, Mathf.CeilToInt(getMaxForwardLenth()));

        for (int j = p_StartIndex; j < p_EndIndex; j++)
        {

            if (j <= (waveHeadOffset + waveHeadDownLenth * flowDownShapeDistanceScale))
            {
                WaveYProcess[j] = Mathf.Lerp(WaveYProcess[j], getWaveFlowDownShaper(j - waveHeadOffset, waveHeadDownLenth), Time.deltaTime * _Scale);
            }
            else
            {
                WaveYProcess[j] = 0;
            }
            FlushWaveProcessShape(j, WaveYProcess[j], WaveFrontHeightScale[j], false, waveMaxHeight[j], 1, 1);
        }
        return waveInited;
    }

    /// <summary>
    /// 获取水面的深度缩放比例
    /// </summary>
    /// <param name="curXHeight"></param>
    private void initWaveHeightScale(float curXHeight)
    {
        // The first call fixes curMaxForwardLenth through initWaveHeightScaleInfo, so
        // curWaveHeadOffset must be set beforehand, as addBigWave does.
        for (int y = 0; y < g_height; y++)
        {
            WaveFrontHeightScale[y] = getWaveHeightScale(y, curXHeight);
        }
    }

    /// <summary>
    /// 获取水波头部的下降顶部
    /// </summary>
    private float getWaveFlowDownShaper(float x, float lenth)
    {
        // Piecewise profile: below 0.75·lenth the root-cosine curve; up to 1.7·lenth the Bezier
        // tail with t = (x - 0.75·lenth)/(0.95·lenth); beyond that 0. With lenth = 11, x = 8.25
        // gives t = 0 and x = 18.7 gives t = 1, which is 0.
        if (x >= flowDownShapeStartScale * lenth && x <= flowDownShapeDistanceScale * lenth)
            return getBerierPos(FlowDownShaperP0, FlowDownShaperP1, FlowDownShaperP2, (x - flowDownShapeStartScale * lenth) / (flowDownShapeDistanceScale - flowDownShapeStartScale) / lenth).y;
        else if (x < flowDownShapeStartScale * lenth)
            return getWaveFlowDownShape(x, lenth);
        return 0;
    }

    private float getWaveDownShape(float j)
    {
        // A parabola with vertex (bb, cc) that is zero at the crest height. It only supplies the x
        // offset of the linear down-slope.
        return WaveFrontDownA * (j - bb) * (j - bb) + cc;
    }

    private float getWaveDownShape2(float i)
    {
        // At i = 0 this equals the crest height, by the way waveDownB is fitted.
        return waveDownK / (i - waveDownA) + waveDownB;
    }
    private float getWaveDownShape3(float i)
    {
        // Constant zero; the yiyuanerciFunction kind uses it in the settled front rows.
        return 0;
    }
    private float getRealWaveDownShape2(float i, float z)
    {
        // Height of the recorded world profile at offset i ahead of the crest. A negative index
        // falls back to the crest height at depth z, the last index returns the last point, and
        // other indices interpolate linearly. Segment 0 starts from the crest height at z rather
        // than from the first stored point.
        float x = OceanPos.x + xPos + i;
        int index = MyUtil.FindMid(x, BaseBigWaveHeight, WaveHeightArrowMaxCnt);

        if (index < 0)
        {
            float tempy = getCurTopHeight(z);
            return tempy;
        }
        if (index >= WaveHeightArrowMaxCnt - 1)
            return BaseBigWaveHeight[WaveHeightArrowMaxCnt - 1].y;

        float t = (x - BaseBigWaveHeight[index].x) / (BaseBigWaveHeight[index + 1].x - BaseBigWaveHeight[index].x);
        if (index != 0)
            return t * (BaseBigWaveHeight[index + 1].y - BaseBigWaveHeight[index].y) + BaseBigWaveHeight[index].y;
        float tempPosZ = getCurTopHeight(z);
        float result = t * (BaseBigWaveHeight[index + 1].y - tempPosZ) + tempPosZ;

        return result;
    }
    public int WaveHeightArrowMaxCnt
    {
        // Number of valid entries in BaseBigWaveHeight, BaseBigWaveTagentDir and BaseBigWaveAngle,
        // counted while the profile is recorded.
        get { return this.waveHeightIndex; }
    }

    private float getCurTopHeight(float z)
    {
        // Interpolates waveMaxHeight between two neighbouring rows by their recorded z, then adds
        // OceanPos.y. It reads index + 1, so the index found must be below the last row.
        int index = MyUtil.FindMid(z, waveZPosition, waveZPosition.Length);
        float t = (z - waveZPosition[index]) / (waveZPosition[index + 1] - waveZPosition[index]);
        return waveMaxHeight[index] + (waveMaxHeight[index + 1] - waveMaxHeight[index]) * t + OceanPos.y;
    }


    private void initWaveHeightScaleInfo(float curXHeight)
    {
        // Runs once. A = h/n² with n = g_height_front - curMaxForwardLenth; for example, a limit
        // of 65.3 gives 70.3 and n = 49.7.
        if (!isInitedHeightScale)
        {
            curMaxForwardLenth = getMaxForwardLenth() + 5;
            float n = g_height_front - curMaxForwardLenth;
            WaveHeightScaleA = curXHeight / n / n;
            isInitedHeightScale = true;
        }
    }
    public float getWaveHeightScale(float _localZ, float curXHeight)
    {
        initWaveHeightScaleInfo(curXHeight);
        // Before curMaxForwardLenth the scale is 1. After it, the scale is 1 - (dis/n)², clamped,
        // which reaches 0 at g_height_front. With n = 49.7, localZ = 95 gives dis = 24.7 and a
        // scale of about 0.75.
        float dis = _localZ - curMaxForwardLenth;
        if (dis < 0)
            return 1;
        return Mathf.Clamp01((-1 * WaveHeightScaleA * dis * dis + curXHeight) / curXHeight);
    }



    public override float getPlayerZAngle(float posZ)
    {
        initWaveHeightScaleInfo(this.xHeight);
        // The tilt is 0 up to curMaxForwardLenth, then falls linearly to -maxZAngle (-5) at
        // g_height_front and stays there beyond.
        float localZ = (posZ - OceanPos.z) / sizeScale.z;
        float nolocalZ = getNoChangedLocalZ(localZ);
        float dis = nolocalZ - curMaxForwardLenth;
        if (dis < 0)
            return 0;
        return -Mathf.Clamp01(dis / (g_height_front - curMaxForwardLenth)) * maxZAngle;
    }

    private float getNoChangedLocalZ(float localZ)
    {
        // Inverse of the base-grid stretch. With y_pos = 40, length 11, g_height_front = 120 and
        // stretch factors 2 and 10: local 2 maps to 20, 29 to 51 stay unchanged, 69 maps to 60,
        // and 199 maps to 121.
        if (localZ < ((y_pos - waveHeadDownLenth)))
        {//当前点在水平静止区域
            return (localZ + 2 * (y_pos - waveHeadDownLenth)) / 3;
        }
        else if (localZ <= ((y_pos + waveHeadDownLenth)))
        {
            return localZ;
        }
        else if (localZ < (g_height_front - (y_pos + waveHeadDownLenth)) * stretchWaveWidthScale + (y_pos + waveHeadDownLenth))
        {
            return (localZ - (y_pos + waveHeadDownLenth)) / stretchWaveWidthScale + (y_pos + waveHeadDownLenth);
        }
        return (localZ - ((g_height_front - (y_pos + waveHeadDownLenth)) * stretchWaveWidthScale + (y_pos + waveHeadDownLenth))) / stretchWaveFrontScale + (g_height_front);
    }

    private float getChangedLocalZ(float loacalZ)
    {
        // Forward map used only for rows past y_pos + waveHeadDownLenth. Row 60 maps to 69, and
        // row 125 maps to 5·10 + 189 = 239.
        if (loacalZ < g_height_front)
            return (loacalZ - (y_pos + waveHeadDownLenth)) * stretchWaveWidthScale + (y_pos + waveHeadDownLenth);
        else
            return (loacalZ - (g_height_front)) * stretchWaveFrontScale + ((g_height_front - (y_pos + waveHeadDownLenth)) * stretchWaveWidthScale + (y_pos + waveHeadDownLenth));
    }
    public override float getWaveHeightScale(float j, bool isShowLog = false)
    {
        // j is a stretched local z in row units; it is unstretched before the height scale is
        // computed.
        return getWaveHeightScale(getNoChangedLocalZ(j), this.xHeight);
    }

    /// <summary>
    /// 根据Z值 获取水平面上对应的波高值
    /// </summary>
    /// <param name="_z"></param>
    /// <returns></returns>
    public override float getWaveXEdge(float _z)
    {
        // Interpolates the UpEdge x between two neighbouring rows using the actual z of each row's
        // column 0.
        float localz = _z - OceanPos.z;
        int index = getZIndex(_z);
        float tempZ0 = t_vertices[index * g_width].z;
        float tempZ1 = t_vertices[(index + 1) * g_width].z;
        float t = (localz - tempZ0) / (tempZ1 - tempZ0);
        return (1 - t) * t_vertices[UpEdge[index] + index * g_width].x + t * t_vertices[UpEdge[index + 1] + (index + 1) * g_width].x;
    }

    private void addBigWave(float x_pos)
    {
        // Resets the flow state and rebuilds every row from the current tunables. It needs the
        // arrays and sizeScale from initWaveShape.
        if (!isAddWave)
            return;
        // The profile arrays hold one entry per column, because the recording writes at most one
        // point per column.
        if (BaseBigWaveHeight == null || BaseBigWaveHeight.Length == 0)
        {
            BaseBigWaveHeight = new Vector2[g_width];
            BaseBigWaveTagentDir = new Vector3[g_width];
            BaseBigWaveAngle = new float[g_width];
        }

        // The beishujianfa kind overwrites these four tunables, so values set elsewhere for them
        // have no effect in that kind.
        if (waveDownShapeKind == WaveDownShapeKind.beishujianfa)
        {
            this.bezierMaxUpProcess = 1;
            this.bezierP2XOffsetxProcess = 0.6f;
            this.waveHeadProcess = 1;
            this.waveUpK = 150;
        }
        waveMovingState = 0;
        isWaveHeightInited = false;
        bool shoudWaveHeighInit = true;

        // Must be set before initWaveHeightScale, which fixes curMaxForwardLenth from it.
        curWaveHeadOffset = y_pos - waveHeadDownLenth;
        waveHeightIndex = 0;

        FlushWaveShapeParameters(xHeight, waveUpK);
        initWaveHeightScale(xHeight);

        for (int y = 0; y < g_height; y++)
        {
            if (isWaveHeightInited)
            {
                shoudWaveHeighInit = false;
            }
            float WaveFlowHeadDownProcess;
            // Rows behind the head get 1 (full shape); rows ahead follow the flow profile measured
            // from curWaveHeadOffset. With 29 and length 11, row 40 gets about 0.43.
            if (y > curWaveHeadOffset)
            {
                WaveFlowHeadDownProcess = getWaveFlowDownShaper(y - curWaveHeadOffset, waveHeadDownLenth);
            }
            else
            {
                WaveFlowHeadDownProcess = 1;
            }
            FlushWaveProcessShape(y, WaveFlowHeadDownProcess, WaveFrontHeightScale[y], shoudWaveHeighInit, waveMaxHeight[y], WaveBackHeightScale[y], 1);
            // Recorded after each rebuild for getCurTopHeight.
            waveZPosition[y] = t_vertices[y * g_width].z;
        }
    }

    //  以上是水面相关方法

    /// <summary>
    ///获取水面逐渐变平的缩放值
    /// </summary>
    /// <param name="y">局部坐标系里面 z越来越小波形越来越小直到变平的范围是比例为0.8到1</param>
    /// <returns></returns>
    public float getWaveBackHeightScale(float y)
    {
        // Returns 1 - t² with t = clamp01(1 - y/b) and b = y_pos - waveHeadDownLenth. With b = 29,
        // row 0 gives 0, row 14.5 gives 0.75, and rows from 29 on give 1.
        float result = 1;
        float y_pos_tag = y_pos - waveHeadDownLenth;
        if (y < y_pos_tag)
        {
            float t = Mathf.Clamp01(1 - y / y_pos_tag);
            result = 1 - t * t;
        }
        return result;
    }

    private float limitY(float x, float y, float curXheight)
    {
        // Pins the point at the crest tip to the exact crest height, so the neighbouring curves
        // meet there.
        if (Mathf.Abs(x) < ZMyth.Eps)
        {
            return curXheight;
        }
        return y;
    }

    private void adjustDownWaveLink(int y, int p0Index, Vector3 p0, Vector3 p1, Vector3 p2, int p3Index, Vector3 p3, float curXheight, float process, float yScale)
    {
        // Replaces the columns from p3 up to, but not including, p0 with a cubic Bezier; t is 1 at
        // p3 and nears 0 toward p0. With p3 = 10 and p0 = 14, column 10 gets t = 1 and column 13
        // gets 0.25. The loop only runs when p3Index < p0Index.
        if (p3Index != -1 && p0Index != -1)
        {
            if (y * g_width + p3Index < 0 || y * g_width + p3Index >= t_vertices.Length)
            { return; }
            // p2.x is bezierP2XOffsetxProcess of p3's horizontal distance from the crest.
            p2.x = xPos + (t_vertices[y * g_width + p3Index].x - xPos) * bezierP2XOffsetxProcess;
            int startIndex = y * g_width + p0Index;
            if (startIndex < 0 || startIndex >= t_vertices.Length)
            { return; }
            p1.z = t_vertices[startIndex].z;
            p2.z = p1.z;
            // Both inner controls sit at the crest height, so the bridge bulges up toward the
            // crest; all bridged points share the z of p0's vertex.
            p1.y = p2.y = curXheight;
            int endIndex = y * g_width + p3Index;
            for (int k = endIndex; k < startIndex; k++)
            {
                float t = 1.0f * (k - startIndex) / (p3Index - p0Index);
                t_vertices[k] = getBerierPos(p0, p1, p2, p3, t);
                t_vertices[k].y *= yScale;
                t_vertices[k].z = p1.z;
            }
        }
    }
    public override void updateWaveMaxHeight()
    {
        // For each row, sets one chosen vertex to the time-varying crest height times the front
        // and back scales. Rows before ceil(getMaxForwardLenth()) use column 9; later rows use
        // SamePointEndIndex and also set UpEdge.
        float max = -100;
        int endIndex;
        for (int y = 0; y < g_height; y++)
        {
            max = -100;
            endIndex = 0;
            for (int x = 0; x < g_width; x++)
            {
                int index = y * g_width + x;
                if (t_vertices[index].y > max)
                {
                    max = t_vertices[index].y;
                    endIndex = index;
                }
            }
            SamePointY = Mathf.CeilToInt(getMaxForwardLenth());
            if (y < (SamePointY))
            {
                endIndex = y * g_width + 9;
            }
            else
            {
                endIndex = y * g_width + SamePointEndIndex;
                UpEdge[y] = (SamePointEndIndex);
            }
            //find the end Number of the sea level

            waveMaxHeight[y] = getWaveMaxHeight(Time.time, t_vertices[endIndex].z, this.WaveBackHeightScale[y]);

            t_vertices[endIndex].y = waveMaxHeight[y] * WaveFrontHeightScale[y] * WaveBackHeightScale[y];
        }
    }

    private float getWaveBackY(float _i)
    {
        // The back parabola; getPlayerHeight also evaluates it directly.
        return waveBackA * _i * _i + waveBackC;
    }

    private float getWaveThick(float scale, float edgeScale)
    {
        // Thickness is maxWaveThick·scale/2, so scale = 2 gives the full maxWaveThick.
        return maxWaveThick * scale / 2;
    }

    private Vector3 getBerierPos(Vector3 t0, Vector3 t1, Vector3 t2, Vector3 t3, float t)
    {
        // Cubic Bernstein form: t = 0 gives t0 and t = 1 gives t3.
        float c = 1 - t;
        return c * c * c * t0 + 3 * t1 * c * c * t + 3 * t2 * t * t * c + t3 * t * t * t;
    }

    private Vector2 getBerierPos(Vector2 t0, Vector2 t1, Vector2 t2, float t)
    {
        // Quadratic Bernstein form: t = 0 gives t0 and t = 1 gives t2, with t1 pulling the curve.
        float c = 1 - t;
        return c * c * t0 + 2 * t1 * c * t + t2 * t * t;
    }
    public override float getPlayerHeight(float x, float z)
    {
        int index;
        // Three zones: behind -xWidth returns 0 without OceanPos.y; left of the row's UpEdge
        // vertex uses the analytic back parabola plus OceanPos.y; everything else is read from the
        // mesh.
        float curX = x - OceanPos.x - xPos;
        index = getZIndex(z);
        if (curX < (-1) * xWidth)
        {    //当前点在中后平面
            return 0f;
        }
        if (x < t_vertices[UpEdge[index] + index * g_width].x + OceanPos.x)
        {
            return getWaveBackY(curX) + OceanPos.y;
        }
        return getRealPlayerHeight(x, z);
    }

    private int getZIndex(float _z)
    {
        float localz = _z - OceanPos.z;
        // The cast truncates toward zero. Clamping to UpEdge.Length - 2 keeps index + 1 valid for
        // the callers.
        int index = (int)getNoChangedLocalZ(localz / sizeScale.z);
        if (index < 0)
            index = 0;
        else if (index >= UpEdge.Length - 1)
            index = UpEdge.Length - 2;
        return index;
    }
    public override float getRealPlayerHeight(float _x, float _z, bool isBack = false)
    {
        // x,z this world position
        float px = _x - OceanPos.x;
        float pz = _z - OceanPos.z;

        int z_index = getZIndex(_z);
        int index1, index2, index3, index4;
        // Searches the row from its UpEdge column to the last column. index2 and index4 are the
        // found column and the next one; index3 and index1 are the same columns in the next row.
        index1 = MyUtil.FindMid(px, t_vertices, UpEdge[z_index] + z_index * g_width, g_width - 1 + z_index * g_width);
        index2 = index1;
        index3 = index1 + g_width;
        index4 = index1 + 1;
        index1 = index1 + g_width + 1;
        float t0 = 0;
        float t1 = 0;
        float tempZDivision = (t_vertices[index3].z - t_vertices[index2].z);
        // When the two rows share a z, t0 = 0.5 avoids dividing by zero.
        if (Mathf.Abs(tempZDivision) < ZMyth.Eps)
        {
            t0 = 0.5f;
        }
        else
            t0 = (pz - t_vertices[index2].z) / tempZDivision;
        Vector3 new_pos1 = t_vertices[index2] + (t_vertices[index3] - t_vertices[index2]) * t0;
        Vector3 new_pos2 = t_vertices[index4] + (t_vertices[index1] - t_vertices[index4]) * t0;
        tempZDivision = (new_pos1.x - new_pos2.x);
        if (Mathf.Abs(tempZDivision) < ZMyth.Eps)
        {
            t1 = 0.5f;
        }
        else
            t1 = Mathf.Clamp01((px - new_pos2.x) / (new_pos1.x - new_pos2.x));

        return new_pos2.y + (new_pos1.y - new_pos2.y) * t1 + OceanPos.y;
    }

}
