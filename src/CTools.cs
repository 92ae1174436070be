/*
 * Static helpers for a Unity game, covering shared scratch vectors, box-collider and Spine
 * skeleton geometry for hit tests, button toggling through UIEventListener, array copy and fill,
 * colour scaling, saved times, simple integer sorts and decimal trimming. For hit tests,
 * getHurtBox turns Spine region attachments into world-space quads packed 8 floats each, and
 * CheckAttackBox tests those quads against an axis-aligned rect through
 * TwoQuadrilateralIsIntersect, which relies on PointIsIntersect and TwoLineIsIntersect. Several
 * methods write into static buffers (tempVector3, boxColRect, uiDate, eneDate, vectors) that every
 * call shares, so array results are overwritten by the next call and callers must copy what they
 * keep. The time helpers share one layout: indices 0 to 5 hold year, month, day, hour, minute and
 * second.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Spine.Unity;


public class CTools {
    /// <summary>
    /// Filled by GetBoxCol(GameObject) as [minX, minY, maxX, maxY]; callers read the three values
    /// that overload does not return from here, before the next call overwrites them.
    /// </summary>
    public static float[] boxColRect = new float[4] { 0.0f,0.0f,0.0f,0.0f };
    public static float[] boxColRect2 = new float[4] { 0.0f, 0.0f, 0.0f, 0.0f };
    /// <summary>
    /// Vector3 and Vector2 are structs, so the getters return copies and reusing these fields does
    /// not alias earlier results.
    /// </summary>
    private static Vector3 tempVector3 = new Vector3(0.0f,0.0f,0.0f);
    private static Vector2 tempVector2 = new Vector2(0.0f, 0.0f);
    private static Vector3 tempPoint = new Vector3(0.0f, 0.0f, 0.0f);

    public static Vector3 getVector3(float x,float y,float z)
    {
        tempVector3.x = x;
        tempVector3.y = y;
        tempVector3.z = z;
        return tempVector3;
    }

    /// <summary>
    /// The same with z = 0, for positions on the UI plane.
    /// </summary>
    public static Vector3 getVector3(float x, float y)
    {
        return getVector3(x, y, 0.0f);
    }

    public static Vector2 getVector2(float x, float y)
    {
        tempVector2.x = x;
        tempVector2.y = y;
        return tempVector2;
    }

    /// <summary>
    /// Builds the world-space box of obj's BoxCollider2D as [minX, minY, maxX, maxY] in the
    /// caller's array. Center and size are scaled by localScale only, and rotation is not applied.
    /// Example: position (10,5), center (1,0), size (4,2), scale (2,1) gives tempX 2, tempW 8,
    /// tempH 2, so [8,4,16,6]. obj must carry a BoxCollider2D.
    /// </summary>
    public static float[] GetBoxCol(GameObject obj,float[] boxCol)
    {
        BoxCollider2D boxCollider = obj.GetComponent<BoxCollider2D>();

        Vector3 _pos = obj.transform.position;

        float tempX = boxCollider.center.x * obj.transform.localScale.x;
        float tempY = boxCollider.center.y * obj.transform.localScale.y;
        float tempW = boxCollider.size.x * obj.transform.localScale.x;
        float tempH = boxCollider.size.y * obj.transform.localScale.y;

        boxCol[0] = (_pos.x + tempX) - tempW / 2.0f;
        boxCol[1] = (_pos.y + tempY) - tempH / 2.0f;
        boxCol[2] = (_pos.x + tempX) + tempW / 2.0f;
        boxCol[3] = (_pos.y + tempY) + tempH / 2.0f;
        return boxCol;
    }

    /// <summary>
    /// Same computation as the array overload, but it writes into the shared boxColRect and returns
    /// only the top edge (maxY); with the example above it returns 6.
    /// </summary>
    public static float GetBoxCol(GameObject obj)
    {    

        BoxCollider2D boxCollider = obj.GetComponent<BoxCollider2D>();

        Vector3 _pos = obj.transform.position;

        float tempX = boxCollider.center.x * obj.transform.localScale.x;
        float tempY = boxCollider.center.y * obj.transform.localScale.y;
        float tempW = boxCollider.size.x * obj.transform.localScale.x;
        float tempH = boxCollider.size.y * obj.transform.localScale.y;

        boxColRect[0] = (_pos.x + tempX) - tempW / 2.0f;
        boxColRect[1] = (_pos.y + tempY) - tempH / 2.0f;
        boxColRect[2] = (_pos.x + tempX) + tempW / 2.0f;
        boxColRect[3] = (_pos.y + tempY) + tempH / 2.0f;

        return boxColRect[3];
    }

    /// <summary>
    /// Scratch quad of 4 corners as x,y pairs, reused by CheckAttackBox and by getHurtBox's debug
    /// drawing.
    /// </summary>
    private static float[] uiDate = new float[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// Scratch quad built from a [minX, minY, maxX, maxY] rect in CheckAttackBox.
    /// </summary>
    private static float[] eneDate = new float[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// uiRect holds Count quads of 8 floats each, in the layout getHurtBox writes. Positions is a
    /// [minX, minY, maxX, maxY] rect such as GetBoxCol produces. Returns true at the first quad
    /// that intersects the rect, and false when Count is 0.
    /// </summary>
    public static bool CheckAttackBox(int Count,float[] uiRect,float[] Positions)
    {
        for(int i=0;i< Count; i++)
        {
            uiDate[0] = uiRect[0 + 8 * i];
            uiDate[1] = uiRect[1 + 8 * i];
            uiDate[2] = uiRect[2 + 8 * i];
            uiDate[3] = uiRect[3 + 8 * i];
            uiDate[4] = uiRect[4 + 8 * i];
            uiDate[5] = uiRect[5 + 8 * i];
            uiDate[6] = uiRect[6 + 8 * i];
            uiDate[7] = uiRect[7 + 8 * i];

            // Expands the rect into corners (minX,minY), (minX,maxY), (maxX,maxY), (maxX,minY),
            // walked in one consistent direction as TwoQuadrilateralIsIntersect requires.
            eneDate[0] = Positions[0];
            eneDate[1] = Positions[1];
            eneDate[2] = Positions[0];
            eneDate[3] = Positions[3];
            eneDate[4] = Positions[2];
            eneDate[5] = Positions[3];
            eneDate[6] = Positions[2];
            eneDate[7] = Positions[1];

            if (TwoQuadrilateralIsIntersect(uiDate, eneDate))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null when prefab is null. Otherwise it instantiates, reparents, then sets local
    /// position and an identity local rotation, so the copy sits at (startX,startY,startZ) in
    /// parent space whatever the prefab's rotation was.
    /// </summary>
    public static GameObject CreatObj(GameObject prefab, float startX, float startY, float startZ, Transform parent)
    {
        if (prefab == null) return prefab;

        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = CTools.getVector3(startX, startY, startZ);
        obj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

        return obj;
    }

    /// <summary>
    /// Unlike the other overload it has no null check and does not reset rotation, so the copy
    /// keeps the world rotation it had after Instantiate.
    /// </summary>
    public static GameObject CreatObj(GameObject prefab, float startX, float startY, float startZ,bool bo, Transform parent)
    {
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = CTools.getVector3(startX, startY, startZ);
        return obj;
    }

    /// <summary>
    /// Toggles every 3D BoxCollider on obj and its children, as GetComponentsInChildren returns
    /// them. A null obj does nothing.
    /// </summary>
    public static void SetBoxCollider(GameObject obj, bool istrue)
    {
        if (obj == null) return;

        BoxCollider[] boxs = obj.GetComponentsInChildren<BoxCollider>();

        for (int i = 0; i < boxs.Length; i++)
        {
            boxs[i].enabled = istrue;
        }
    }

    /// <summary>
    /// Reads only the collider on obj itself, not on its children.
    /// </summary>
    public static bool GetBoxCollider(GameObject obj)
    {
        BoxCollider box = obj.GetComponent<BoxCollider>();
        return box.enabled;
    }

    /// <summary>
    /// A listener counts as clickable only when its own BoxCollider is enabled and its GetZero flag
    /// is false, the flag that SetButtonCanOnClick sets.
    /// </summary>
    public static bool GetCanOnClick(UIEventListener obj)
    {
        BoxCollider box =  obj.GetComponent<BoxCollider>();
        return (box.enabled && !obj.GetZero());
    }

    /// <summary>
    /// Enabling calls ResetButtonSize and clears the zero flag on every listener under obj;
    /// disabling sets the button size to Vector3.zero and sets the flag.
    /// </summary>
    public static void SetButtonCanOnClick(GameObject obj,bool istrue)
    {
        UIEventListener[] UIEven = obj.GetComponentsInChildren<UIEventListener>();

        foreach (UIEventListener o in UIEven)
        {
            if (istrue) { o.ResetButtonSize(); o.SetZero(false); }
            else
            {
                o.SetButtonSize(Vector3.zero);
                o.SetZero(true);
            }

            // The only difference from SetButtonCanOnClickTeach: this sets can to false, the other
            // to true.
            o.can = false;
        }
    }

    public static void SetButtonCanOnClickTeach(GameObject obj, bool istrue)
    {
        UIEventListener[] UIEven = obj.GetComponentsInChildren<UIEventListener>();

        foreach (UIEventListener o in UIEven)
        {
            if (istrue) { o.ResetButtonSize(); o.SetZero(false); }
            else
            {
                o.SetButtonSize(Vector3.zero);
                o.SetZero(true);
            }

            o.can = true;
        }
    }

    /// <summary>
    /// Single-listener form; unlike the GameObject overloads it leaves can untouched.
    /// </summary>
    public static void SetButtonCanOnClick(UIEventListener obj, bool istrue)
    {
        if (istrue) { obj.ResetButtonSize(); obj.SetZero(false); }
        else { obj.SetButtonSize(Vector3.zero); obj.SetZero(true); }
    }

    /// <summary>
    /// Checks only the zero flag, not the collider, so it can disagree with GetCanOnClick.
    /// </summary>
    public static bool GetButtonCanOnClick(UIEventListener obj)
    {
        return !obj.GetZero();
    }

    /// <summary>
    /// Maps the 4 corners in the attachment offset through the bone's 2x2 matrix (m00..m11), scales
    /// them by the transform's localScale and adds the transform position plus the bone's world
    /// position; that bone position is not scaled and the transform's rotation is not applied.
    /// Example: corner (1,0), identity matrix, bone at (2,3), transform at (10,0), scale (2,2):
    /// uiV[0] = 1*2 + 12 = 14, uiV[1] = 0 + 3 = 3.
    /// </summary>
    private static void ComputeWorldVertices (Spine.RegionAttachment val, Transform obj,  Spine.Bone _bone, float[] uiV ) {

        float x = obj.position.x;

        float y = obj.position.y;

  
        x += _bone.worldX;

        y += _bone.worldY;

        float m00 = _bone.m00;
        float m01 = _bone.m01;
        float m10 = _bone.m10;
        float m11 = _bone.m11;


        float[] xy = val.offset;

        uiV[0] = (xy[0] * m00 + xy[1] * m01)* obj.localScale.x + x;
        uiV[1] = (xy[0] * m10 + xy[1] * m11) * obj.localScale.y + y;
        uiV[2] = (xy[2] * m00 + xy[3] * m01) * obj.localScale.x + x;
        uiV[3] = (xy[2] * m10 + xy[3] * m11) * obj.localScale.y + y;
        uiV[4] = (xy[4] * m00 + xy[5] * m01) * obj.localScale.x + x;
        uiV[5] = (xy[4] * m10 + xy[5] * m11) * obj.localScale.y + y;
        uiV[6] = (xy[6] * m00 + xy[7] * m01) * obj.localScale.x + x;
        uiV[7] = (xy[6] * m10 + xy[7] * m11) * obj.localScale.y + y;

    }




    /// <summary>
    /// Output buffer for ComputeWorldVertices, copied into Date right after each call.
    /// </summary>
    private static float[] vectors = new float[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// For i from 1 to len, reads slot name+i and bone bone+i and writes quad i at Date[8*(i-1)],
    /// so Date needs at least 8*len floats. An attachment that is not a RegionAttachment makes the
    /// cast throw. An empty slot casts to null, and that quad keeps whatever Date held before.
    /// </summary>
    public static float[] getHurtBox(Transform _actTran, int num, int len, SkeletonAnimation _skeletonAnimation, string name, string bone, float [] Date)
    {
        for (int i = 1; i <= len; i++)
        {
            //遍历
            Spine.RegionAttachment boxP1 = (Spine.RegionAttachment)_skeletonAnimation.skeleton.FindSlot(name + i).Attachment;

            if (boxP1 != null)
            {
                Spine.Bone _bones1 = _skeletonAnimation.skeleton.FindBone(bone+i);

                ComputeWorldVertices(boxP1, _actTran, _bones1, vectors);

                Date[0 + 8 * (i - 1)] = vectors[0];
                Date[1 + 8 * (i - 1)] = vectors[1];
                Date[2 + 8 * (i - 1)] = vectors[2];
                Date[3 + 8 * (i - 1)] = vectors[3];
                Date[4 + 8 * (i - 1)] = vectors[4];
                Date[5 + 8 * (i - 1)] = vectors[5];
                Date[6 + 8 * (i - 1)] = vectors[6];
                Date[7 + 8 * (i - 1)] = vectors[7];

            

                // With num 0 the quad is mirrored about _actTran.position.x (x' = 2*px - x) and
                // corners 0 and 3, and 1 and 2, swap places. That keeps the corner order's
                // direction after the mirror reverses it. Example: px 5, old corner 3 at x 8
                // becomes corner 0 at x 2.
                if (num == 0)
                {
                    float oldf = Date[0 + 8 * (i - 1)];
                    Date[0 + 8 * (i - 1)] = 2 * _actTran.position.x - Date[6 + 8 * (i - 1)];
                    Date[6 + 8 * (i - 1)] = 2 * _actTran.position.x - oldf;

                    oldf = Date[2 + 8 * (i - 1)];
                    Date[2 + 8 * (i - 1)] = 2 * _actTran.position.x - Date[4 + 8 * (i - 1)];
                    Date[4 + 8 * (i - 1)] = 2 * _actTran.position.x - oldf;

                    oldf = Date[1 + 8 * (i - 1)];
                    Date[1 + 8 * (i - 1)] = Date[7 + 8 * (i - 1)];
                    Date[7 + 8 * (i - 1)] = oldf;

                    oldf = Date[3 + 8 * (i - 1)];
                    Date[3 + 8 * (i - 1)] = Date[5 + 8 * (i - 1)];
                    Date[5 + 8 * (i - 1)] = oldf;
                }
            }
        }

        // Traces every quad in green through Debug.DrawLine, which shows only in the Scene view.
        // It reuses uiDate, so that buffer holds the last quad afterwards.
        for(int i = 0; i < len; i++)
        {
            uiDate[0] = Date[0 + 8 * i];
            uiDate[1] = Date[1 + 8 * i];
            uiDate[2] = Date[2 + 8 * i];
            uiDate[3] = Date[3 + 8 * i];
            uiDate[4] = Date[4 + 8 * i];
            uiDate[5] = Date[5 + 8 * i];
            uiDate[6] = Date[6 + 8 * i];
            uiDate[7] = Date[7 + 8 * i];

            DebugDrawRect(uiDate, Color.green);
        }
        return Date;
    }

    /// <summary>
    /// Copies min(obj1.Length, obj2.Length) elements into obj1 in place and returns it; extra slots
    /// in obj1 stay untouched. Example: obj1 length 3 and obj2 length 5 copy only the first 3.
    /// </summary>
    public static int[] ArrayCopy(int []obj1, int [] obj2)
    {
        for(int i = 0; i < obj2.Length; i++)
        {
            if (obj1.Length > i)
            {
                obj1[i] = obj2[i];
            }
        }
        return obj1;
    }

    public static float[] ArrayCopy(float[] obj1, float[] obj2)
    {
        for (int i = 0; i < obj2.Length; i++)
        {
            if (obj1.Length > i)
            {
                obj1[i] = obj2[i];
            }
        }
        return obj1;
    }

    public static ObscuredInt[] ArrayCopy(ObscuredInt[] obj1, ObscuredInt[] obj2)
    {
        for (int i = 0; i < obj2.Length; i++)
        {
            if (obj1.Length > i)
            {
                obj1[i] = obj2[i];
            }
        }
        return obj1;
    }

    /// <summary>
    /// Each int converts implicitly to ObscuredInt on assignment.
    /// </summary>
    public static ObscuredInt[] ArrayCopy(ObscuredInt[] obj1, int[] obj2)
    {
        for (int i = 0; i < obj2.Length; i++)
        {
            if (obj1.Length > i)
            {
                obj1[i] = obj2[i];
            }
        }
        return obj1;
    }

    /// <summary>
    /// Copies string references element by element into obj1.
    /// </summary>
    public static string[] ArrayCopy(string[] obj1, string[] obj2)
    {
        for (int i = 0; i < obj2.Length; i++)
        {
            if (obj1.Length > i)
            {
                obj1[i] = obj2[i];
            }
        }
        return obj1;
    }

    /// <summary>
    /// Adds Num to every element in place and returns the same array.
    /// </summary>
    public static float[] ArrayAdd(float[] Date,float Num)
    {
        for(int i = 0;i< Date.Length; i++)
        {
            Date[i] = Date[i] + Num;
        } 

        return Date;
    }


    /// <summary>
    /// Overwrites every element in place; an empty array is left as it is.
    /// </summary>
    public static void InitArray(ref int[] obj, int num)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i] = num;
        }
    }

    public static void InitArray(ref ObscuredInt[] obj, int num)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i] = num;
        }
    }



    /// <summary>
    /// Takes channels on a 0 to 255 scale and divides by 255 for Unity's 0 to 1 Color. Example:
    /// (255,128,0,255) gives (1, about 0.502, 0, 1).
    /// </summary>
    public static void SetUISpriteColor(UISprite sprite, float r, float g, float b, float a)
    {
        sprite.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    /// <summary>
    /// Same 0 to 255 scaling as SetUISpriteColor, applied to a label.
    /// </summary>
    public static void SetUILabelColor(UILabel lab, float r, float g, float b, float a)
    {
        lab.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    /// <summary>
    /// Splits a 24-bit value into three ints [r, g, b] with no alpha entry; bits above 24 are
    /// masked off. Example: 0x12AB34 gives [18, 171, 52].
    /// </summary>
    public static int [] RGB24toRGBA(int rgb)
    {
        int[] color = new int[3];
        color[0] = (rgb & 0xFF0000) >> 16;
        color[1] = (rgb & 0x00FF00) >> 8;
        color[2] = (rgb & 0x0000FF);

        return color;

    }



    /// <summary>
    /// Tints the whole skeleton, with channels given on a 0 to 255 scale.
    /// </summary>
    public static void SetColor(SkeletonAnimation ani,float r, float g, float b, float a)
    {
        ani.skeleton.r = r / 255.0f;
        ani.skeleton.g = g / 255.0f;
        ani.skeleton.b = b / 255.0f;
        ani.skeleton.a = a / 255.0f;

    }

    /// <summary>
    /// tempPoint.z is never written and stays 0, so rect must span z = 0 for a point to count as
    /// inside.
    /// </summary>
    public static bool isCon(float x,float y, Bounds rect)
    {
        tempPoint.x = x;
        tempPoint.y = y;

        if(rect.Contains(tempPoint))
        {
            return true;
        }
        return false;
    }

    public static bool isCon(Bounds rect1, Bounds rect2)
    {
        if (rect1.Intersects(rect2))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rects are [minX, minY, maxX, maxY]. A zero-width rect never overlaps. The first clause
    /// counts touching edges as overlap: [0,0,2,2] and [2,1,3,3] give true because 2 &gt;= 2.
    /// </summary>
    public static bool isCon(float[] rect1, float[] rect2)
    {
        if(rect1[0] == rect1[2] || rect2[0] == rect2[2])
        {
            return false;
        }

        if ((rect1[0] <= rect2[2] && rect1[2] >= rect2[0] && rect1[1] <= rect2[3] && rect1[3] >= rect2[1])
            || (rect1[0] >= rect2[0] && rect1[2] <= rect2[2] && rect1[1] >= rect2[1] && rect1[3] <= rect2[3])
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inclusive on all four edges; a rect with zero width always returns false.
    /// </summary>
    public static bool isCon(float x, float y, float[] rect)
    {
        if (rect[0] == rect[2])
        {
            return false;
        }
        return x <= rect[2] && x >= rect[0] && y <= rect[3] && y >= rect[1];
    }

    /// <summary>
    /// Writes the Bounds' x,y extents into rect1 as [minX, minY, maxX, maxY], dropping z.
    /// </summary>
    public static float [] BoundtoBox(float[] rect1, Bounds rect2)
    {
        rect1[0] = rect2.min.x;
        rect1[1] = rect2.min.y;
        rect1[2] = rect2.max.x;
        rect1[3] = rect2.max.y;

        return rect1;
    }


    /// <summary>
    /// Left-pads str with zeros to thr characters, so "7" with 3 gives "007". A str already at
    /// least thr long comes back unchanged.
    /// </summary>
    public static string getNumString(string str,int thr)
    {
        string str1 = string.Empty;
        int temp1 = str.Length;
        string All0 = "0";
        for(int i = 0; i < thr - temp1; i++)
        {
            str1 += All0;
        }

        str1 += str;

        return str1;
    }

    /// <summary>
    /// Stores DateT in the shared six-slot layout, index 0 year through index 5 second. SaveTime
    /// needs at least 6 slots.
    /// </summary>
    public static ObscuredInt[] GetTime(ObscuredInt[] SaveTime, System.DateTime DateT)
    {
        SaveTime[0] = DateT.Year;
        SaveTime[1] = DateT.Month;
        SaveTime[2] = DateT.Day;
        SaveTime[3] = DateT.Hour;
        SaveTime[4] = DateT.Minute;
        SaveTime[5] = DateT.Second;
        return SaveTime;
    }

    public static int[] GetTime(int[] SaveTime, System.DateTime DateT)
    {
        SaveTime[0] = DateT.Year;
        SaveTime[1] = DateT.Month;
        SaveTime[2] = DateT.Day;
        SaveTime[3] = DateT.Hour;
        SaveTime[4] = DateT.Minute;
        SaveTime[5] = DateT.Second;
        return SaveTime;
    }

    /// <summary>
    /// Rebuilds a DateTime from the six slots. Components outside valid ranges, including an
    /// all-zero record, make the DateTime constructor throw ArgumentOutOfRangeException.
    /// </summary>
    public static System.DateTime GetTime(ObscuredInt[] SaveTime)
    {
        int[] date = new int[6]
        {
            SaveTime[0],
            SaveTime[1],
            SaveTime[2],
            SaveTime[3],
            SaveTime[4],
            SaveTime[5],
        };


        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);

        return NewT;

    }

    /// <summary>
    /// Returns 1 when the saved time is later than DateNew, -2 when equal, -1 when earlier. The
    /// saved time has unspecified Kind, and the comparison uses ticks only.
    /// </summary>
    public static int CompareTime(ObscuredInt[] SaveTime, System.DateTime DateNew)
    {
        int [] date = new int[6];

        for(int i=0;i<date.Length; i++)
        {
            date[i] = SaveTime[i];
        }


        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);


        if (NewT > DateNew)
        {
            return 1;
        }
        else if (NewT == DateNew)
            return -2;
        else
        {
            return -1;

        }
    }

    /// <summary>
    /// Returns 1 only when DateO is at least 30 minutes after DateNew. A smaller lead returns -1,
    /// the same as DateO being earlier. Example: DateNew 10:00 with DateO 10:40 gives 1, and with
    /// 10:20 gives -1.
    /// </summary>
    public static int CompareTime(System.DateTime DateO, System.DateTime DateNew)
    {

        if (DateO > DateNew)
        {
            System.TimeSpan cc = DateNew.Subtract(DateO).Duration();
            if (cc.TotalMinutes >= 30)
                return 1;
            else
                return -1;
        }
        else if (DateO == DateNew)
            return -2;
        else
        {
            return -1;

        }
    }


    //现在减之前是数值.返回现在减之前的计算值(单位：秒)

    public static int CalculateTime(ObscuredInt[] SaveTime, System.DateTime DateNew)
    {
        // Returns whole seconds between the saved time and DateNew. Duration makes the result
        // non-negative whichever is later, and the cast truncates the fraction.
        int[] date = new int[6];

        for (int i = 0; i < date.Length; i++)
        {
            date[i] = SaveTime[i];
        }

        System.DateTime NewT;

        // An all-zero record cannot build a DateTime, so it stands for DateTime's default of
        // 0001-01-01 midnight.
        if(date[0] == 0 && date[1] == 0 && date[2] == 0 && date[3] == 0 && date[4] == 0 && date[5] == 0)
        {
            NewT = new System.DateTime();
        }
        else
        {
            NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);
        }

        

        System.TimeSpan cc = DateNew.Subtract(NewT).Duration();


        return (int)cc.TotalSeconds;
    }

    /// <summary>
    /// Whole days between the two times, truncated and never negative; 1.9 days gives 1. There is
    /// no all-zero guard here, unlike CalculateTime.
    /// </summary>
    public static int CalculateTimeDay(ObscuredInt[] SaveTime, System.DateTime DateNew)
    {
        int[] date = new int[6];

        for (int i = 0; i < date.Length; i++)
        {
            date[i] = SaveTime[i];
        }

        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);

        System.TimeSpan cc = DateNew.Subtract(NewT).Duration();

        return (int)cc.TotalDays;
    }


    public static int CalculateTimeDay(int[] SaveTime, System.DateTime DateNew)
    {
        int[] date = new int[6];

        for (int i = 0; i < date.Length; i++)
        {
            date[i] = SaveTime[i];
        }

        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);

        System.TimeSpan cc = DateNew.Subtract(NewT).Duration();

        return (int)cc.TotalDays;
    }


    /// <summary>
    /// True when both fall on the same calendar date, ignoring time of day.
    /// </summary>
    public static bool CompareTimeDay(int[] SaveTime, System.DateTime DateNew)
    {
        int[] date = new int[6];

        for (int i = 0; i < date.Length; i++)
        {
            date[i] = SaveTime[i];
        }


        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);


        if (NewT.Year != DateNew.Year) return false;

        if (NewT.Month != DateNew.Month) return false;

        if (NewT.Day != DateNew.Day) return false;

        return true;
    }

    public static bool CompareTimeDay(ObscuredInt[] SaveTime, System.DateTime DateNew)
    {
        int[] date = new int[6];

        for (int i = 0; i < date.Length; i++)
        {
            date[i] = SaveTime[i];
        }


        System.DateTime NewT = new System.DateTime(date[0], date[1], date[2], date[3], date[4], date[5]);


        if (NewT.Year != DateNew.Year) return false;

        if (NewT.Month != DateNew.Month) return false;

        if (NewT.Day != DateNew.Day) return false;

        return true;
    }

    /// <summary>
    /// Sum of the first n1 terms of an arithmetic series with first term a1 and step d1. n1*(n1-1)
    /// is even, so the integer division is exact. Example: a1 2, n1 4, d1 3 gives 8 + 18 = 26,
    /// matching 2+5+8+11.
    /// </summary>
    public static int getSn(int a1, int n1, int d1)
    {
        int sn1 = 0;
        sn1 = a1 * n1 + n1 * (n1 - 1) * d1 / 2;

        return sn1;
    }

    /// <summary>
    /// Upper y of the circle centred (x0,y0) with radius ra at the given x. Example: centre (0,0),
    /// ra 5, x 3 gives 4. When |x-x0| &gt; ra the root is of a negative number and yields NaN.
    /// </summary>
    public static float getCirclePosX1(float x0, float ra, float y0, float x)        //上坐标
    {
        float y1 = 0.0f;
        y1 = Mathf.Sqrt(ra * ra - (x0 - x) * (x0 - x)) + y0;

        return y1;
    }

    /// <summary>
    /// Lower counterpart of getCirclePosX1: the same example gives -4.
    /// </summary>
    public static float getCirclePosX2(float x0, float ra, float y0, float x)        //下坐标
    {
        float y2 = 0.0f;
        y2 = -Mathf.Sqrt(ra * ra - (x0 - x) * (x0 - x)) + y0;

        return y2;
    }

    /// <summary>
    /// Axis-aligned rect from corner (x1,y1) with width w1 and height h1, drawn at z = 1.
    /// </summary>
    public static void DebugDrawRect(float x1, float y1, float w1, float h1)
    {
        Debug.DrawLine(getVector3(x1, y1, 1.0f), getVector3(x1, y1 + h1, 1.0f), Color.green);
        Debug.DrawLine(getVector3(x1, y1, 1.0f), getVector3(x1 + w1, y1, 1.0f), Color.green);
        Debug.DrawLine(getVector3(x1, y1 + h1, 1.0f), getVector3(x1 + w1, y1 + h1, 1.0f), Color.green);
        Debug.DrawLine(getVector3(x1 + w1, y1, 1.0f), getVector3(x1 + w1, y1 + h1, 1.0f), Color.green);
    }

    public static void DebugDrawRect(float x1, float y1, float w1, float h1, Color col)
    {
        Debug.DrawLine(getVector3(x1, y1, 1.0f), getVector3(x1, y1 + h1, 1.0f), col);
        Debug.DrawLine(getVector3(x1, y1, 1.0f), getVector3(x1 + w1, y1, 1.0f), col);
        Debug.DrawLine(getVector3(x1, y1 + h1, 1.0f), getVector3(x1 + w1, y1 + h1, 1.0f), col);
        Debug.DrawLine(getVector3(x1 + w1, y1, 1.0f), getVector3(x1 + w1, y1 + h1, 1.0f), col);
    }

    /// <summary>
    /// Draws the quad's four edges in corner order, closing from corner 3 back to corner 0.
    /// </summary>
    public static void DebugDrawRect(float[] Date,Color col)
    {
        Debug.DrawLine(getVector3(Date[0], Date[1], 1.0f), getVector3(Date[2], Date[3], 1.0f), col);
        Debug.DrawLine(getVector3(Date[2], Date[3], 1.0f), getVector3(Date[4], Date[5], 1.0f), col);
        Debug.DrawLine(getVector3(Date[4], Date[5], 1.0f), getVector3(Date[6], Date[7], 1.0f), col);
        Debug.DrawLine(getVector3(Date[6], Date[7], 1.0f), getVector3(Date[0], Date[1], 1.0f), col);
    }

    /// <summary>
    /// Draws num distinct ints from [min, max); Random.Range with ints excludes max. Repeats are
    /// rejected and redrawn, so the loop only finishes when the range holds at least num values.
    /// </summary>
    public static int[] GetRandomN(int min, int max, int num)
    {
        int[] thr = new int[num];
        int ss = 0;
        while(ss < num)
        {
            int temp = Random.Range(min, max);
            bool isCom = false;
            for(int i = 0; i < ss; i++)
            {
                if(thr[i] == temp)
                {
                    isCom = true;
                    continue;
                }
                
            }
            if (!isCom)
            {
                thr[ss] = temp;
                ss++;
            }
        }

        return thr;
    }

    /// <summary>
    /// Drops every '\n' and '\r' and keeps all other characters in order.
    /// </summary>
    public static string GetStringNoLinefeed(string date)
    {
        char[] cc = date.ToCharArray();

        string newDate = string.Empty;

        foreach (char o in cc)
        {
            if (o == '\n' || o == '\r')
                continue;
            newDate += o.ToString();
             
        }

        return newDate;
    }

    /// <summary>
    /// Removes only the space character; tabs and other whitespace stay.
    /// </summary>
    public static string GetStringNoSpace(string date)
    {
        char[] cc = date.ToCharArray();

        string newDate = string.Empty;

        foreach (char o in cc)
        {
            if (o == ' ')
                continue;
            newDate += o.ToString();

        }

        return newDate;
    }

   

    /// <summary>
    /// Each pass over i swaps any later smaller value into slot i, so one pass already leaves the
    /// array ascending. The enclosing foreach repeats the pass once per element. Modifying array
    /// elements during foreach over an array is allowed.
    /// </summary>
    public static void IntSort(int [] Dates)
    {

        foreach (var dt in Dates)
        {
            int i;
            int j;
            int tmp;
            for (i = 0; i < Dates.Length - 1; i++)
            {
                j = i + 1;
                while (j < Dates.Length)
                {
                    if (Dates[i] > Dates[j])
                    {
                        tmp = Dates[i];
                        Dates[i] = Dates[j];
                        Dates[j] = tmp;
                    }
                    j++;
                }
            }
        } 
        
    }

    /// <summary>
    /// After outer step i, a[i] holds the minimum of a[i..]; the j = i comparison is a no-op. The
    /// result is ascending and in place.
    /// </summary>
    public static void BubbleSort(int[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            for (int j = i; j < a.Length; j++)
            {
                // 前面的与后面的交换（必须是前面的大于后面的才交换，如果大于等于交换，则出现稳定问题）
                if (a[i] > a[j])
                {
                    int temp = a[i];
                    a[i] = a[j];
                    a[j] = temp;
                }
            }
        }
    }

    public static void InsertionSort(int[] array)
    {
        // (第二个位置开始)
        for (int i = 1; i < array.Length; i++)
        {
            // 插入目标
            int temp = array[i];

            // 查找插入点并插入
            int j = i;
            // The strict > stops at equal values, so equal elements keep their order. Example:
            // [3,1,2] shifts 3 right twice to give [1,2,3].
            while (j > 0 && array[j - 1] > temp)
            {
                array[j] = array[j - 1];
                j--;
            }

            array[j] = temp;
        }
    }

    /// <summary>
    /// Puts the smallest remaining value at i on each step, swapping even when min equals i; the
    /// result is ascending.
    /// </summary>
    public static void SelectionSort(int[] array)
    {
        int min;

        // to n-1 because of inner for
        for (int i = 0; i < array.Length - 1; i++)
        {
            min = i;
            for (int j = i + 1; j < array.Length; j++)
            {
                if (array[j] < array[min])
                    min = j;
            }

            // swap
            int temp = array[min];
            array[min] = array[i];
            array[i] = temp;
        }
    }



    /// <summary>
    /// Gap sequence 1, 4, 13, 40..., grown while h &lt;= Length/9; with 20 elements h ends at 4,
    /// then the passes use 4 and 1. Indices are 1-based, hence every a[i-1]. For a gap above 1 only
    /// the chain at positions 0, h, 2h... is sorted; the final h = 1 pass is a full insertion sort,
    /// which leaves the array ascending.
    /// </summary>
    public static void ShellSort(int[] a)
    {
        int h = 1;

        while (h <= a.Length / 9)
        {
            h = 3 * h + 1;
        }

        for (; h > 0; h /= 3)
        {
            for (int i = h + 1; i <= a.Length; i += h)
            {
                int temp = a[i - 1];

                int inner = i;
                while ((inner > h) && (a[inner - h - 1] > temp))
                {
                    a[inner - 1] = a[inner - h - 1];
                    inner -= h;
                }
                a[inner - 1] = temp;
            }
        }
    }

    private static void Swap(ref int a, ref int b)
    {
        int temp = a;
        a = b;
        b = temp;
    }

    /// <summary>
    /// Enables every SkeletonAnimation under obj and turns looping off.
    /// </summary>
    public static void SetSkeletonAnimation(GameObject obj)
    {
        SkeletonAnimation[] skes = obj.GetComponentsInChildren<SkeletonAnimation>();

        foreach (SkeletonAnimation o in skes)
        {
            o.enabled = true;
            o.loop = false;
        }
    }

    /// <summary>
    /// Operator codes 0 to 5 mean &gt;, &gt;=, ==, &lt;=, &lt;, !=; any other code returns false.
    /// </summary>
    public static bool compare(int a, int compares, int b)
    {
        switch (compares)
        {
            case 0://>
                return a > b;
            case 1://>=
                return a >= b;
            case 2://==
                return a == b;
            case 3://<=
                return a <= b;
            case 4://<
                return a < b;
            case 5://!=
                return a != b;
        }

        return false;
    }

    /// <summary>
    /// Code 6 is an inclusive range check, and c is read only there. Example: a 5, b 3, c 5 gives
    /// true.
    /// </summary>
    public static bool compare(int a, int compares, int b, int c)
    {
        switch (compares)
        {
            case 0://>
                return a > b;
            case 1://>=
                return a >= b;
            case 2://==
                return a == b;
            case 3://<=
                return a <= b;
            case 4://<
                return a < b;
            case 5://!=
                return a != b;
            case 6://>= b && <= c
                return a >= b && !(a > c);
        }
        return false;
    }

    //p1 p2,p3,p4 按照逆时针,或按照顺时针顺序
    public static bool TwoQuadrilateralIsIntersect(float[] p1, float[] p2)
    {
        //都在里面
        if (PointIsIntersect(p1[0], p1[1], p2) && PointIsIntersect(p1[2], p1[3], p2)
            && PointIsIntersect(p1[4], p1[5], p2) && PointIsIntersect(p1[6], p1[7], p2))
        {
            // All four corners of p1 pass against p2, so p1 is taken to lie inside p2; the next
            // test checks the reverse.
            return true;
        }
        if (PointIsIntersect(p2[0], p2[1], p1) && PointIsIntersect(p2[2], p2[3], p1)
            && PointIsIntersect(p2[4], p2[5], p1) && PointIsIntersect(p2[6], p2[7], p1))
        {
            return true;
        }

        // Edge i of each quad runs from corner i to corner (i+1)%4; the %8 wraps the last edge
        // back to corner 0, so i = 3 uses indices 6,7,0,1. All 16 edge pairs are tried, and the
        // first crossing returns true.
        for (int i = 0; i < 4; i++)
        {
            int index_0 = (2 * i) % 8;
            int index_1 = (2 * i + 1) % 8;
            int index_2 = (2 * i + 2) % 8;
            int index_3 = (2 * i + 3) % 8;
            for (int j = 0; j < 4; j++)
            {
                int index_1_0 = (2 * j) % 8;
                int index_1_1 = (2 * j + 1) % 8;
                int index_1_2 = (2 * j + 2) % 8;
                int index_1_3 = (2 * j + 3) % 8;
                if (TwoLineIsIntersect(
                    p1[index_0], p1[index_1], p1[index_2], p1[index_3],
                    p2[index_1_0], p2[index_1_1], p2[index_1_2], p2[index_1_3]))
                {
                    return true;
                }
            }
        }
        // Neither quad holds the other and no edges cross, so they are reported disjoint.
        return false;
    }

    /// <summary>
    /// Tests a point against a quad (o[0],o[1])..(o[6],o[7]) by the line through each edge: inside
    /// when the first two edge lines lie on or above py at px and the last two on or below, or when
    /// the point lies on the same side of all four edges (either winding). A vertical edge divides
    /// by zero in the first test, so axis-aligned rects are settled by the second.
    /// </summary>
    public static bool PointIsIntersect(float px, float py, float[] o)
    {
        //p1 = o[0] o[1], p2 = o[2] o[3], p3 = o[4] o[5], p4 = o[6] o[7]
        float k1 = (o[3] - o[1]) / (o[2] - o[0]);
        float b1 = (o[1] * o[2] - o[0] * o[3]) / (o[2] - o[0]);

        float k2 = (o[5] - o[3]) / (o[4] - o[2]);
        float b2 = (o[3] * o[4] - o[2] * o[5]) / (o[4] - o[2]);

        float k3 = (o[7] - o[5]) / (o[6] - o[4]);
        float b3 = (o[5] * o[6] - o[4] * o[7]) / (o[6] - o[4]);

        float k4 = (o[1] - o[7]) / (o[0] - o[6]);
        float b4 = (o[7] * o[0] - o[6] * o[1]) / (o[0] - o[6]);

        float v1 = k1 * px + b1;
        float v2 = k2 * px + b2;
        float v3 = k3 * px + b3;
        float v4 = k4 * px + b4;

        if (v1 >= py && v2 >= py && v3 <= py && v4 <= py)
            return true;

        // Each c is the 2D cross product of an edge with the vector from that edge's start to the
        // point, and its sign gives the side. Example: square (0,0),(0,1),(1,1),(1,0) with point
        // (0.5,0.5) gives c1 to c4 all -0.5, so inside. A point on an edge gives 0 and counts as
        // inside.
        float c1 = (o[2] - o[0]) * (py - o[1]) - (o[3] - o[1]) * (px - o[0]);
        float c2 = (o[4] - o[2]) * (py - o[3]) - (o[5] - o[3]) * (px - o[2]);
        float c3 = (o[6] - o[4]) * (py - o[5]) - (o[7] - o[5]) * (px - o[4]);
        float c4 = (o[0] - o[6]) * (py - o[7]) - (o[1] - o[7]) * (px - o[6]);

        if ((c1 >= 0 && c2 >= 0 && c3 >= 0 && c4 >= 0) || (c1 <= 0 && c2 <= 0 && c3 <= 0 && c4 <= 0))
            return true;

        return false;
    }

    /// <summary>
    /// Segment test. maxMx/maxMy hold the lower x,y bounds of segment m and minMx/minMy its upper
    /// bounds, likewise for n. It returns true when the computed crossing point lies within both
    /// segments' boxes, endpoints included.
    /// </summary>
    public static bool TwoLineIsIntersect(float m1x, float m1y, float m2x, float m2y,
        float n1x, float n1y, float n2x, float n2y)
    {

        float maxMx = Mathf.Min(m1x, m2x);
        float maxMy = Mathf.Min(m1y, m2y);

        float maxNx = Mathf.Min(n1x, n2x);
        float maxNy = Mathf.Min(n1y, n2y);

        float minMx = Mathf.Max(m1x, m2x);
        float minMy = Mathf.Max(m1y, m2y);

        float minNx = Mathf.Max(n1x, n2x);
        float minNy = Mathf.Max(n1y, n2y);

        // ====== 求交点 测试
        if (m2x != m1x && n2x != n1x)
        {
            float km = (m2y - m1y) / (m2x - m1x);
            float kn = (n2y - n1y) / (n2x - n1x);
            // Cross term of the two direction vectors, used as the denominator for the crossing's
            // x.
            float km_kn = (m2y - m1y) * (n2x - n1x) - (n2y - n1y) * (m2x - m1x);
            // 两直线平行
            if (km == kn)
            {
                // For equal slopes this compares the lines' intercept terms; zero means collinear.
                // Collinear segments count only when an endpoint lies strictly inside the other's
                // box, so segments that merely meet end to end return false.
                float dis = Mathf.Abs(m1y * (m2x - m1x) - m1x * (m2y - m1y) - n1y * (n2x - n1x) + n1x * (n2y - n1y));
                // 重合
                if (dis == 0)
                {
                    if ((n1x > maxMx && n1x < minMx && n1y > maxMy && n1y < minMy)
                        || (n2x > maxMx && n2x < minMx && n2y > maxMy && n2y < minMy)
                        || (m1x > maxNx && m1x < minNx && m1y > maxNy && m1y < minNy)
                        || (m2x > maxNx && m2x < minNx && m2y > maxNy && m2y < minNy))
                    { return true; }
                    return false;
                }
                else
                    return false;
            }

            // Solves both line equations for x, then y follows from m's line. Example: m
            // (0,0)-(2,2) and n (0,2)-(2,0) give km_kn 8, x = 8/8 = 1 and y = 1, inside both
            // boxes, so true.
            float x = ((n1y - m1y) * (m2x - m1x) * (n2x - n1x) + (m2y - m1y) * (n2x - n1x) * m1x - (n2y - n1y) * (m2x - m1x) * n1x) / km_kn;

            float y = (m2y - m1y) * (x - m1x) / (m2x - m1x) + m1y;
            if (maxMx <= x && x <= minMx &&
                    maxMy <= y && y <= minMy &&
                    maxNx <= x && x <= minNx &&
                    maxNy <= y && y <= minNy)
            { return true; }
        }
        else if (m2x == m1x && n2x != n1x)
        {
            // m is vertical, so the crossing sits at m's x with y taken from n's line.
            float x = m1x;
            float y = (n2y - n1y) * (m1x - n1x)
                    / (n2x - n1x) + n1y;

            if (maxMx <= x && x <= minMx &&
                    maxMy <= y && y <= minMy &&
                    maxNx <= x && x <= minNx &&
                    maxNy <= y && y <= minNy)
            {

                return true;
            }
        }
        else if (m2x != m1x && n2x == n1x)
        {
            // n is vertical, so the crossing sits at n's x with y taken from m's line.
            float x = n1x;
            float y = (m2y - m1y) * (n1x - m1x)
                    / (m2x - m1x) + m1y;

            if (maxMx <= x && x <= minMx &&
                    maxMy <= y && y <= minMy &&
                    maxNx <= x && x <= minNx &&
                    maxNy <= y && y <= minNy)
            { return true; }
        }

        // Also reached when both segments are vertical, which returns false even if they overlap.
        return false;
    }

    /// <summary>
    /// Truncates toward zero at thr decimals: 3.14159 with 2 gives 3.14, and -1.239 gives -1.23.
    /// size is an int, so thr above 9 overflows it, and the float result may not be exact in
    /// binary.
    /// </summary>
    public static float GetFloatUseNum(float num, int thr)
    {
        float temp = num;
        int size = 1;
        for(int i = 0; i < thr; i++)
        {
            size *= 10;
        }

        int in_temp = (int)(temp * size);
        temp =(float)(in_temp * 1.0f) / size;

        return temp;
    }

    /// <summary>
    /// Adds 0.5 before truncating, which rounds half up for positives: 3.145 with 2 gives 3.15. For
    /// negatives the cast still truncates toward zero, so -1.236 becomes -123.1, then -123, giving
    /// -1.23.
    /// </summary>
    public static float GetFloatNum(float num, int thr)
    {
        float temp = num;
        int size = 1;
        for (int i = 0; i < thr; i++)
        {
            size *= 10;
        }

        int in_temp = (int)(temp * size + 0.5f);
        temp = (float)(in_temp * 1.0f) / size;

        return temp;
    }


    //获取毫秒时间戳

    public static double GetSystemMilliSeconds()
    {
        // Counts from midnight 1970-01-01 against DateTime.Now, which is local time, so the result
        // differs from a UTC Unix timestamp in milliseconds by the local UTC offset.
        System.DateTime dt = new System.DateTime(1970, 1, 1);

        System.TimeSpan span = System.DateTime.Now.Subtract(dt);

        double time = span.TotalMilliseconds;

        return time;
    }

}
