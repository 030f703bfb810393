/*
 * Builds one shared table of sprite-frame corner coordinates on the unit square, with (0,0) at the
 * bottom-left and (1,1) at the top-right. Unity calls Awake on each SpriteInfo instance, and Awake
 * calls GetSpriteFrames, which assigns a new array to every public static field. The fields are
 * null until the first SpriteInfo has run Awake, and every later Awake replaces all of them with
 * new arrays holding the same numbers. The table holds the whole square, grids of 2, 4, 8 and 16
 * equal cells, and halves and triangles of five of the 8-cell grid's cells.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Component = UnityEngine.Component;

/// <summary>
/// All fields are static, so an instance holds no state of its own; adding the component to a scene
/// matters only because its Awake fills the shared arrays.
/// </summary>
[Serializable]
public class SpriteInfo : MonoBehaviour
{
    /// <summary>
    /// Each frame array holds the four corners of one axis-aligned rectangle in 0–1 coordinates;
    /// this one covers the whole square.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X1_FRAME_01;
    /// <summary>
    /// The two X2 frames split the square at x = 0.5 into a left and a right half, each at full
    /// height.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X2_FRAME_01;
    [NonSerialized]
    public static Vector2[] SPRITE_X2_FRAME_02;
    /// <summary>
    /// The four X4 frames are the quarters of a 2 by 2 grid, each 0.5 wide and 0.5 tall.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X4_FRAME_01;
    [NonSerialized]
    public static Vector2[] SPRITE_X4_FRAME_02;
    [NonSerialized]
    public static Vector2[] SPRITE_X4_FRAME_03;
    [NonSerialized]
    public static Vector2[] SPRITE_X4_FRAME_04;
    /// <summary>
    /// The eight X8 frames form a grid of 4 columns and 2 rows, so each cell is 0.25 wide and 0.5
    /// tall.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_06;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_07;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_08;
    /// <summary>
    /// The sixteen X16 frames form a 4 by 4 grid of cells 0.25 on a side.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_01;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_02;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_03;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_04;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_05;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_06;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_07;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_08;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_09;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_10;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_11;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_12;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_13;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_14;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_15;
    [NonSerialized]
    public static Vector2[] SPRITE_X16_FRAME_16;
    /// <summary>
    /// Each X8 slice name picks one 0.25 by 0.5 cell and one way of cutting it in two; the A and B
    /// entries with the same cut together cover that cell exactly. VERT and HORI cuts give
    /// rectangles with four corners, and the DIALX and DIARX cuts give triangles with three.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_VERT_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_HORI_SLICE_A;
    /// <summary>
    /// The DIALX and DIARX arrays hold three corners because they are halves of a cell cut along a
    /// diagonal.
    /// </summary>
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_DIALX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_DIARX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_VERT_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_HORI_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_DIALX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_01_DIARX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_VERT_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_HORI_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_DIALX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_DIARX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_VERT_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_HORI_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_DIALX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_02_DIARX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_VERT_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_HORI_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_DIALX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_DIARX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_VERT_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_HORI_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_DIALX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_03_DIARX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_VERT_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_HORI_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_DIALX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_DIARX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_VERT_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_HORI_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_DIALX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_04_DIARX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_VERT_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_HORI_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_DIALX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_DIARX_SLICE_A;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_VERT_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_HORI_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_DIALX_SLICE_B;
    [NonSerialized]
    public static Vector2[] SPRITE_X8_FRAME_05_DIARX_SLICE_B;

    /// <summary>
    /// Every SpriteInfo instance reruns the fill, so an array fetched before a later Awake stays a
    /// separate object, though its values match the new one. Code that reads the fields before any
    /// SpriteInfo has woken gets null. Unity does not order Awake calls across objects by default,
    /// so another script reading the table in its own Awake may run first. Because the method is
    /// virtual, a subclass that overrides it without calling base.Awake leaves the table unfilled.
    /// </summary>
    public virtual void Awake()
    {
        GetSpriteFrames();
    }

    /// <summary>
    /// Takes no input and uses no loops: each field gets a new array, and its elements are written
    /// from literal values, so every run produces the same numbers. Array lengths are fixed here at
    /// 4 for rectangles and 3 for triangles, and code reading the arrays must not assume a single
    /// length across all fields.
    /// </summary>
    void GetSpriteFrames()
    {
        // The corner order is bottom-left, bottom-right, top-right, top-left, going
        // counterclockwise with y pointing up. The X4, X8 and X16 frames below keep this order.
        SpriteInfo.SPRITE_X1_FRAME_01 = new Vector2[4];
        SpriteInfo.SPRITE_X1_FRAME_01[0] = new Vector2(0, 0);
        SpriteInfo.SPRITE_X1_FRAME_01[1] = new Vector2(1f, 0);
        SpriteInfo.SPRITE_X1_FRAME_01[2] = new Vector2(1f, 1f);
        SpriteInfo.SPRITE_X1_FRAME_01[3] = new Vector2(0, 1f);

        // The left half, x 0 to 0.5. The corners start at the bottom-right of the half and run
        // leftward, so at each index x is reversed compared with the X1 order: index 0 has x = 0.5
        // here but x = 0 in X1, and index 1 has x = 0 here but x = 1 in X1.
        SpriteInfo.SPRITE_X2_FRAME_01 = new Vector2[4];
        SpriteInfo.SPRITE_X2_FRAME_01[0] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X2_FRAME_01[1] = new Vector2(0, 0);
        SpriteInfo.SPRITE_X2_FRAME_01[2] = new Vector2(0, 1f);
        SpriteInfo.SPRITE_X2_FRAME_01[3] = new Vector2(0.5f, 1f);

        // The right half, x 0.5 to 1, with the same reversed x order as the left half: index 0 is
        // (1, 0) where X1 has (0, 0).
        SpriteInfo.SPRITE_X2_FRAME_02 = new Vector2[4];
        SpriteInfo.SPRITE_X2_FRAME_02[0] = new Vector2(1f, 0);
        SpriteInfo.SPRITE_X2_FRAME_02[1] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X2_FRAME_02[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X2_FRAME_02[3] = new Vector2(1f, 1f);

        // X4 frames are numbered along rows from the top, left to right: 01 is top-left, 02 is
        // top-right, 03 is bottom-left and 04 is bottom-right. Because v = 1 is the top, the top
        // row spans y 0.5 to 1.
        SpriteInfo.SPRITE_X4_FRAME_01 = new Vector2[4];
        SpriteInfo.SPRITE_X4_FRAME_01[0] = new Vector2(0, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_01[1] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_01[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X4_FRAME_01[3] = new Vector2(0, 1f);

        SpriteInfo.SPRITE_X4_FRAME_02 = new Vector2[4];
        SpriteInfo.SPRITE_X4_FRAME_02[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_02[1] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_02[2] = new Vector2(1f, 1f);
        SpriteInfo.SPRITE_X4_FRAME_02[3] = new Vector2(0.5f, 1f);

        // Frames 03 and 04 form the bottom row, y 0 to 0.5.
        SpriteInfo.SPRITE_X4_FRAME_03 = new Vector2[4];
        SpriteInfo.SPRITE_X4_FRAME_03[0] = new Vector2(0, 0);
        SpriteInfo.SPRITE_X4_FRAME_03[1] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X4_FRAME_03[2] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_03[3] = new Vector2(0, 0.5f);

        SpriteInfo.SPRITE_X4_FRAME_04 = new Vector2[4];
        SpriteInfo.SPRITE_X4_FRAME_04[0] = new Vector2(0.5f, 0f);
        SpriteInfo.SPRITE_X4_FRAME_04[1] = new Vector2(1f, 0f);
        SpriteInfo.SPRITE_X4_FRAME_04[2] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X4_FRAME_04[3] = new Vector2(0.5f, 0.5f);

        // X8 frames are numbered along rows from the top. For frame n, column = (n−1) % 4 and row
        // = (n−1) / 4 counted from the top, with the left edge x = 0.25·column and the bottom edge
        // y = 0.5 − 0.5·row. For example, frame 06 gives n−1 = 5, so column 1 and row 1, giving x
        // 0.25–0.5 and y 0–0.5, which matches SPRITE_X8_FRAME_06.
        SpriteInfo.SPRITE_X8_FRAME_01 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_01[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01[2] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01[3] = new Vector2(0, 1f);

        SpriteInfo.SPRITE_X8_FRAME_02 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_02[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02[1] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_02[3] = new Vector2(0.25f, 1f);

        SpriteInfo.SPRITE_X8_FRAME_03 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_03[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03[1] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03[2] = new Vector2(0.75f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03[3] = new Vector2(0.5f, 1f);

        SpriteInfo.SPRITE_X8_FRAME_04 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_04[0] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04[1] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04[2] = new Vector2(1f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_04[3] = new Vector2(0.75f, 1f);

        // Frames 05 to 08 repeat the top row's x ranges in the bottom row, y 0 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_05 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_05[0] = new Vector2(0, 0);
        SpriteInfo.SPRITE_X8_FRAME_05[1] = new Vector2(0.25f, 0);
        SpriteInfo.SPRITE_X8_FRAME_05[2] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05[3] = new Vector2(0, 0.5f);

        SpriteInfo.SPRITE_X8_FRAME_06 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_06[0] = new Vector2(0.25f, 0);
        SpriteInfo.SPRITE_X8_FRAME_06[1] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X8_FRAME_06[2] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_06[3] = new Vector2(0.25f, 0.5f);

        SpriteInfo.SPRITE_X8_FRAME_07 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_07[0] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X8_FRAME_07[1] = new Vector2(0.75f, 0);
        SpriteInfo.SPRITE_X8_FRAME_07[2] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_07[3] = new Vector2(0.5f, 0.5f);

        SpriteInfo.SPRITE_X8_FRAME_08 = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_08[0] = new Vector2(0.75f, 0);
        SpriteInfo.SPRITE_X8_FRAME_08[1] = new Vector2(1f, 0);
        SpriteInfo.SPRITE_X8_FRAME_08[2] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_08[3] = new Vector2(0.75f, 0.5f);

        // Unlike X4 and X8, X16 frames are numbered down each column from the top before moving
        // right. For frame n, column = (n−1) / 4 and row = (n−1) % 4 counted from the top, with
        // the left edge x = 0.25·column and the bottom edge y = 0.75 − 0.25·row. For example,
        // frame 10 gives n−1 = 9, so column 2 and row 1, giving x 0.5–0.75 and y 0.5–0.75.
        SpriteInfo.SPRITE_X16_FRAME_01 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_01[0] = new Vector2(0, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_01[1] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_01[2] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X16_FRAME_01[3] = new Vector2(0, 1f);

        SpriteInfo.SPRITE_X16_FRAME_02 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_02[0] = new Vector2(0, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_02[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_02[2] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_02[3] = new Vector2(0, 0.75f);

        SpriteInfo.SPRITE_X16_FRAME_03 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_03[0] = new Vector2(0, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_03[1] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_03[2] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_03[3] = new Vector2(0, 0.5f);

        SpriteInfo.SPRITE_X16_FRAME_04 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_04[0] = new Vector2(0, 0);
        SpriteInfo.SPRITE_X16_FRAME_04[1] = new Vector2(0.25f, 0);
        SpriteInfo.SPRITE_X16_FRAME_04[2] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_04[3] = new Vector2(0, 0.25f);

        // Frames 05 to 08 form the second column, x 0.25 to 0.5, listed from the top cell down to
        // the bottom cell.
        SpriteInfo.SPRITE_X16_FRAME_05 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_05[0] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_05[1] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_05[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X16_FRAME_05[3] = new Vector2(0.25f, 1f);

        SpriteInfo.SPRITE_X16_FRAME_06 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_06[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_06[1] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_06[2] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_06[3] = new Vector2(0.25f, 0.75f);

        SpriteInfo.SPRITE_X16_FRAME_07 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_07[0] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_07[1] = new Vector2(0.5f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_07[2] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_07[3] = new Vector2(0.25f, 0.5f);

        SpriteInfo.SPRITE_X16_FRAME_08 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_08[0] = new Vector2(0.25f, 0);
        SpriteInfo.SPRITE_X16_FRAME_08[1] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X16_FRAME_08[2] = new Vector2(0.5f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_08[3] = new Vector2(0.25f, 0.25f);

        // Frames 09 to 12 form the third column, x 0.5 to 0.75.
        SpriteInfo.SPRITE_X16_FRAME_09 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_09[0] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_09[1] = new Vector2(0.75f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_09[2] = new Vector2(0.75f, 1f);
        SpriteInfo.SPRITE_X16_FRAME_09[3] = new Vector2(0.5f, 1f);

        SpriteInfo.SPRITE_X16_FRAME_10 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_10[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_10[1] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_10[2] = new Vector2(0.75f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_10[3] = new Vector2(0.5f, 0.75f);

        SpriteInfo.SPRITE_X16_FRAME_11 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_11[0] = new Vector2(0.5f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_11[1] = new Vector2(0.75f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_11[2] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_11[3] = new Vector2(0.5f, 0.5f);

        SpriteInfo.SPRITE_X16_FRAME_12 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_12[0] = new Vector2(0.5f, 0);
        SpriteInfo.SPRITE_X16_FRAME_12[1] = new Vector2(0.75f, 0);
        SpriteInfo.SPRITE_X16_FRAME_12[2] = new Vector2(0.75f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_12[3] = new Vector2(0.5f, 0.25f);

        // Frames 13 to 16 form the rightmost column, x 0.75 to 1. Frame 16 is the bottom-right
        // cell, (0.75, 0) to (1, 0.25).
        SpriteInfo.SPRITE_X16_FRAME_13 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_13[0] = new Vector2(0.75f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_13[1] = new Vector2(1f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_13[2] = new Vector2(1f, 1f);
        SpriteInfo.SPRITE_X16_FRAME_13[3] = new Vector2(0.75f, 1f);

        SpriteInfo.SPRITE_X16_FRAME_14 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_14[0] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_14[1] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_14[2] = new Vector2(1f, 0.75f);
        SpriteInfo.SPRITE_X16_FRAME_14[3] = new Vector2(0.75f, 0.75f);

        SpriteInfo.SPRITE_X16_FRAME_15 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_15[0] = new Vector2(0.75f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_15[1] = new Vector2(1f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_15[2] = new Vector2(1f, 0.5f);
        SpriteInfo.SPRITE_X16_FRAME_15[3] = new Vector2(0.75f, 0.5f);

        SpriteInfo.SPRITE_X16_FRAME_16 = new Vector2[4];
        SpriteInfo.SPRITE_X16_FRAME_16[0] = new Vector2(0.75f, 0);
        SpriteInfo.SPRITE_X16_FRAME_16[1] = new Vector2(1f, 0);
        SpriteInfo.SPRITE_X16_FRAME_16[2] = new Vector2(1f, 0.25f);
        SpriteInfo.SPRITE_X16_FRAME_16[3] = new Vector2(0.75f, 0.25f);

        // X8 FRAME 01

        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A = new Vector2[4];
        // This set cuts the cell x 0–0.25, y 0.5–1, the same rectangle as SPRITE_X8_FRAME_01. The
        // VERT cut is at the cell's vertical midline, x = 0 + 0.125, and A is the left strip. The
        // slice rectangles list bottom-left, top-left, top-right, bottom-right, going upward
        // first. That turns the opposite way from the frame rectangles above, so the two families
        // do not share a corner order.
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A[1] = new Vector2(0f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A[2] = new Vector2(0.125f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A[3] = new Vector2(0.125f, 0.5f);

        // The HORI cut is at the cell's mid-height, y = 0.75. A is the upper strip, y 0.75 to 1,
        // and B is the lower one.
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A[0] = new Vector2(0f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A[1] = new Vector2(0f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A[2] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A[3] = new Vector2(0.25f, 0.75f);

        // The DIALX cut runs along the diagonal from the top-left corner (0, 1) to the
        // bottom-right corner (0.25, 0.5). A is the lower-left triangle, listed as bottom-left,
        // top-left, bottom-right.
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_A[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_A[1] = new Vector2(0f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_A[2] = new Vector2(0.25f, 0.5f);

        // The DIARX cut runs along the other diagonal, from the bottom-left (0, 0.5) to the
        // top-right (0.25, 1). A is the upper-left triangle, listed as bottom-left, top-left,
        // top-right.
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_A[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_A[1] = new Vector2(0f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_A[2] = new Vector2(0.25f, 1f);



        // The right strip, x 0.125 to 0.25, sharing the edge at x = 0.125 with VERT A.
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B[0] = new Vector2(0.125f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B[1] = new Vector2(0.125f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B[2] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B[3] = new Vector2(0.25f, 0.5f);

        // The lower strip, y 0.5 to 0.75, sharing the edge at y = 0.75 with HORI A.
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B[1] = new Vector2(0f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B[2] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B[3] = new Vector2(0.25f, 0.5f);

        // The upper-right triangle, listed as bottom-right, top-left, top-right. It shares the
        // top-left to bottom-right edge with DIALX A, so the two triangles cover the cell without
        // overlapping.
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_B[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_B[1] = new Vector2(0f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_B[2] = new Vector2(0.25f, 1f);

        // The lower-right triangle, listed as bottom-left, top-right, bottom-right. It shares the
        // bottom-left to top-right edge with DIARX A.
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_B[0] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_B[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_B[2] = new Vector2(0.25f, 0.5f);

        // X8 FRAME 02

        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_A = new Vector2[4];
        // This set cuts the cell x 0–0.25, y 0–0.5, the same rectangle as SPRITE_X8_FRAME_05, not
        // SPRITE_X8_FRAME_02. The slice sets step down each column before moving right: 01 is
        // column 0 top, 02 is column 0 bottom, 03 is column 1 top, 04 is column 1 bottom, and 05
        // is column 2 top. The vertical cut is again at x = 0.125.
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_A[0] = new Vector2(0f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_A[1] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_A[2] = new Vector2(0.125f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_A[3] = new Vector2(0.125f, 0f);

        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_A = new Vector2[4];
        // The horizontal cut for this bottom-row cell is at y = 0.25, and A is again the upper
        // strip, y 0.25 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_A[0] = new Vector2(0f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_A[1] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_A[2] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_A[3] = new Vector2(0.25f, 0.25f);

        // The lower-left triangle of the cut from (0, 0.5) to (0.25, 0), with the same corner
        // pattern as the DIALX A triangle of the first set.
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_A[0] = new Vector2(0f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_A[1] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_A[2] = new Vector2(0.25f, 0f);

        // The upper-left triangle of the cut from (0, 0) to (0.25, 0.5).
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_A[0] = new Vector2(0f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_A[1] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_A[2] = new Vector2(0.25f, 0.5f);



        // The right strip, x 0.125 to 0.25, over y 0 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_B[0] = new Vector2(0.125f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_B[1] = new Vector2(0.125f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_B[2] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_VERT_SLICE_B[3] = new Vector2(0.25f, 0f);

        // The lower strip, y 0 to 0.25.
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_B[0] = new Vector2(0f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_B[1] = new Vector2(0f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_B[2] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_02_HORI_SLICE_B[3] = new Vector2(0.25f, 0f);

        // The upper-right triangle that completes DIALX A for this cell.
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_B[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_B[1] = new Vector2(0f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIALX_SLICE_B[2] = new Vector2(0.25f, 0.5f);

        // The lower-right triangle that completes DIARX A for this cell.
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_B[0] = new Vector2(0f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_B[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_02_DIARX_SLICE_B[2] = new Vector2(0.25f, 0f);

        // X8 FRAME 03

        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_A = new Vector2[4];
        // This set cuts the cell x 0.25–0.5, y 0.5–1, the same rectangle as SPRITE_X8_FRAME_02.
        // The vertical cut sits at 0.25 + 0.125 = 0.375.
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_A[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_A[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_A[2] = new Vector2(0.375f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_A[3] = new Vector2(0.375f, 0.5f);

        // The upper strip, y 0.75 to 1, across x 0.25 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_A = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_A[0] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_A[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_A[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_A[3] = new Vector2(0.5f, 0.75f);

        // The lower-left triangle of the cut from (0.25, 1) to (0.5, 0.5).
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_A[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_A[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_A[2] = new Vector2(0.5f, 0.5f);

        // The upper-left triangle of the cut from (0.25, 0.5) to (0.5, 1).
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_A[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_A[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_A[2] = new Vector2(0.5f, 1f);



        // The right strip, x 0.375 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_B[0] = new Vector2(0.375f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_B[1] = new Vector2(0.375f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_B[2] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_VERT_SLICE_B[3] = new Vector2(0.5f, 0.5f);

        // The lower strip, y 0.5 to 0.75.
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_B[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_B[1] = new Vector2(0.25f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_B[2] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_03_HORI_SLICE_B[3] = new Vector2(0.5f, 0.5f);

        // The upper-right triangle that pairs with DIALX A along the shared diagonal.
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_B[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_B[1] = new Vector2(0.25f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIALX_SLICE_B[2] = new Vector2(0.5f, 1f);

        // The lower-right triangle that pairs with DIARX A along the shared diagonal.
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_B[0] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_B[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_03_DIARX_SLICE_B[2] = new Vector2(0.5f, 0.5f);

        // X8 FRAME 04

        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_A = new Vector2[4];
        // This set cuts the cell x 0.25–0.5, y 0–0.5, the same rectangle as SPRITE_X8_FRAME_06.
        // The vertical cut is at x = 0.375 and the horizontal cut at y = 0.25.
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_A[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_A[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_A[2] = new Vector2(0.375f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_A[3] = new Vector2(0.375f, 0f);

        // The upper strip, y 0.25 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_A = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_A[0] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_A[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_A[2] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_A[3] = new Vector2(0.5f, 0.25f);

        // The lower-left triangle of the cut from (0.25, 0.5) to (0.5, 0).
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_A[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_A[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_A[2] = new Vector2(0.5f, 0f);

        // The upper-left triangle of the cut from (0.25, 0) to (0.5, 0.5).
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_A[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_A[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_A[2] = new Vector2(0.5f, 0.5f);



        // The right strip, x 0.375 to 0.5, over y 0 to 0.5.
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_B[0] = new Vector2(0.375f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_B[1] = new Vector2(0.375f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_B[2] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_VERT_SLICE_B[3] = new Vector2(0.5f, 0f);

        // The lower strip, y 0 to 0.25.
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_B[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_B[1] = new Vector2(0.25f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_B[2] = new Vector2(0.5f, 0.25f);
        SpriteInfo.SPRITE_X8_FRAME_04_HORI_SLICE_B[3] = new Vector2(0.5f, 0f);

        // The upper-right triangle that completes DIALX A.
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_B[0] = new Vector2(0.5f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_B[1] = new Vector2(0.25f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIALX_SLICE_B[2] = new Vector2(0.5f, 0.5f);

        // The lower-right triangle that completes DIARX A.
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_B[0] = new Vector2(0.25f, 0f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_B[1] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_04_DIARX_SLICE_B[2] = new Vector2(0.5f, 0f);

        // X8 FRAME 05

        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_A = new Vector2[4];
        // This set cuts the cell x 0.5–0.75, y 0.5–1, the same rectangle as SPRITE_X8_FRAME_03.
        // The vertical cut sits at 0.5 + 0.125 = 0.625.
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_A[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_A[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_A[2] = new Vector2(0.625f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_A[3] = new Vector2(0.625f, 0.5f);

        // The upper strip, y 0.75 to 1, across x 0.5 to 0.75.
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_A = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_A[0] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_A[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_A[2] = new Vector2(0.75f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_A[3] = new Vector2(0.75f, 0.75f);

        // The lower-left triangle of the cut from (0.5, 1) to (0.75, 0.5).
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_A[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_A[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_A[2] = new Vector2(0.75f, 0.5f);

        // The upper-left triangle of the cut from (0.5, 0.5) to (0.75, 1).
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_A = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_A[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_A[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_A[2] = new Vector2(0.75f, 1f);



        // The right strip, x 0.625 to 0.75.
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_B[0] = new Vector2(0.625f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_B[1] = new Vector2(0.625f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_B[2] = new Vector2(0.75f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_VERT_SLICE_B[3] = new Vector2(0.75f, 0.5f);

        // The lower strip, y 0.5 to 0.75.
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_B = new Vector2[4];
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_B[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_B[1] = new Vector2(0.5f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_B[2] = new Vector2(0.75f, 0.75f);
        SpriteInfo.SPRITE_X8_FRAME_05_HORI_SLICE_B[3] = new Vector2(0.75f, 0.5f);

        // The upper-right triangle, sharing the diagonal from (0.5, 1) to (0.75, 0.5) with DIALX
        // A.
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_B[0] = new Vector2(0.75f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_B[1] = new Vector2(0.5f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIALX_SLICE_B[2] = new Vector2(0.75f, 1f);

        // The lower-right triangle, sharing the diagonal from (0.5, 0.5) to (0.75, 1) with DIARX
        // A. This is the last array filled, so after this line every static field holds a new
        // array.
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_B = new Vector2[3];
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_B[0] = new Vector2(0.5f, 0.5f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_B[1] = new Vector2(0.75f, 1f);
        SpriteInfo.SPRITE_X8_FRAME_05_DIARX_SLICE_B[2] = new Vector2(0.75f, 0.5f);
    }
}
