/*
 * Stateless static helpers: hierarchy search and layer changes, segment intersection with a sphere
 * or a MeshCollider, matrix-to-quaternion conversion, turning an object about the world Z axis
 * toward a direction, duration and number formatting, string splitting and null trimming, and
 * integer codes derived from account strings. Intersection results use t running from 0 at lineA
 * to 1 at lineB, and List outputs are appended to, never cleared.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Func
{
	public class IntersectVector
	{
		public Vector3		v;
		public float		t;
	}

	/// <summary>
	/// Depth-first in child order, testing each child's name before its subtree, so the first match
	/// in that order wins; pTarget's own name is never compared.
	/// </summary>
	public static GameObject FindObject( GameObject pTarget, string pName ) // 한 오브젝트 (pTarget)와 그 하위 오브젝트들을 검색하여 찾는다. 
	{
		if (null == pTarget)
			return null;

		for (int i = 0; i < pTarget.transform.childCount; ++i)
		{
			Transform pTrans = pTarget.transform.GetChild(i); // child가 있으면 child를 얻어서
			if (0 == pTrans.name.CompareTo(pName))
			{
				return pTrans.gameObject;
			}
			GameObject pChildObject = FindObject(pTrans.gameObject, pName); // 탐색을 한다.
			if (null != pChildObject)
			{
				return pChildObject;
			}
		}

		return null; // 못 찾으면 null 을 리턴한다.
	}

	/// <summary>
	/// Appends the bounds of the segment's part inside the sphere: surface crossings that fall
	/// within the segment, plus each endpoint lying inside. Returns true if tOut is non-empty
	/// afterwards, counting entries the caller added earlier; r &lt;= 0 or a zero-length segment
	/// adds nothing and returns false.
	/// </summary>
	public static bool GetIntersectsToSphere(Vector3 origin, float r, Vector3 lineA, Vector3 lineB, List<IntersectVector> tOut)
	{
		if (r <= 0.0f)
			return false;

		if (lineA.x == lineB.x && lineA.y == lineB.y && lineA.z == lineB.z)
			return false;

		// The dot product is the signed distance along AB to the foot of the perpendicular from
		// origin, so projv is the line's point nearest the centre.
		Vector3 AB = (lineB-lineA).normalized;
		float Origin2pos_len = Vector3.Dot(origin-lineA, AB); // A기준 원점 -> 위치 거리
		Vector3 projv = Origin2pos_len*AB + lineA; // A + 원점 -> 위치 (위치가 공전하는 구)
								 
		// From here the variable is the perpendicular distance d, used below as the cosine d/r; a
		// tangent line with d equal to r still passes the next test.
		Origin2pos_len = (projv-origin).magnitude; // 위치->원점 거리 레이저상의 한점 ~ Sphere위치

		if (Origin2pos_len>r) // 위치xyz가 미사일 구체보다 크면
			return false;

		if ((lineA-origin).magnitude >= r) // 라인 A ~ orign 길이가 미사일 구체 길이보다 크면
            {
			if ((lineB-origin).magnitude >= r) // 라인 B ~ orign 길이가 미사일 구체 길이보다 크면
				{
				// sin(acos(d/r)) * r equals sqrt(r*r - d*d), half the chord, so lv and rv are the
				// sphere crossings before and after projv; r 5 and d 3 give a half-chord of 4.
				float dTheta	= Origin2pos_len/r;
				float dSin		= Mathf.Sin(Mathf.Acos(dTheta));

				Vector3 lv	= -AB * dSin * r + projv; // 선분1 운석과 구체의 접하는 점 
				
				// Signed projection over the segment length: below 0 before lineA, above 1 past
				// lineB, and such points are dropped. Example: lineA (-10,3,0), lineB (10,3,0),
				// origin zero and r 5 give lv (-4,3,0) at t 0.3 and rv (4,3,0) at t 0.7.
				float lineTime = Vector3.Dot(lv - lineA, AB) / (lineB-lineA).magnitude; // 선분1 운석과 구체의 접하는 점 거리 운석 B폴리곤 선분중 하나의 길이(긴길이)
				if (lineTime >= 0.0f && lineTime <= 1.0f)
                    {
					IntersectVector pTemp = new IntersectVector();
					pTemp.v = lv;
					pTemp.t = lineTime;
					tOut.Add(pTemp); // 선분1 운석과 구체의 접하는 점 거리 운석 B폴리곤 선분중 하나의 길이(긴길이)
				}

				float dTheta2	= Origin2pos_len/r;
				float dSin2		= Mathf.Sin(Mathf.Acos(dTheta2));

				Vector3 rv	= AB * dSin2 * r + projv;// 선분2 운석과 구체의 접하는 점
				
				float rLineTime = Vector3.Dot(rv - lineA, AB) / (lineB-lineA).magnitude;
				if (rLineTime >= 0.0f && rLineTime <= 1.0f)
                    {
					IntersectVector pTemp = new IntersectVector();
					pTemp.v = rv;
					pTemp.t = rLineTime;
					tOut.Add(pTemp);//선분2 운석과 구체의 접하는 점
				}
			}
			else
			{// 1점만 날라가면
				// lineA outside, lineB inside: only the entry point can fall on the segment, and
				// lineB follows it with t 1.
				float dTheta	= (Origin2pos_len)/r;
				float dSin		= Mathf.Sin(Mathf.Acos(dTheta));

				Vector3 lv	= -AB * dSin * r + projv;// 선분1 운석과 구체의 접하는 점
				
				float lineTime = (lv - lineA).magnitude / (lineB-lineA).magnitude;
				if (lineTime >= 0.0f && lineTime <= 1.0f)
                    {
					IntersectVector pTemp = new IntersectVector();
					pTemp.v = lv;
					pTemp.t = lineTime;
					tOut.Add(pTemp); //선분1 운석과 구체의 접하는 점
				}

				IntersectVector pTemp2 = new IntersectVector();
				pTemp2.v = lineB;
				pTemp2.t = (lineB-lineA).magnitude / (lineB-lineA).magnitude;
				tOut.Add(pTemp2); // 운석B 폴리곤의 라인B
			}
		}
		else if ((lineB-origin).magnitude >= r)
		{
			IntersectVector pTemp = new IntersectVector();
			pTemp.v = lineA;
			pTemp.t  = (lineA-lineA).magnitude / (lineB-lineA).magnitude;
			tOut.Add(pTemp); // 운석B 폴리곤의 라인A
			
			float dTheta	= (Origin2pos_len)/r; // 각도 세타
			float dSin		= Mathf.Sin(Mathf.Acos(dTheta));

			Vector3 rv	= AB * dSin * r + projv;
			
			float lineTime = (rv - lineA).magnitude / (lineB-lineA).magnitude;
			if (lineTime >= 0.0f && lineTime <= 1.0f)
            {
				IntersectVector pTemp2 = new IntersectVector();
				pTemp2.v = rv;
				pTemp2.t = lineTime;
				tOut.Add(pTemp2); // 운석B 폴리곤의 라인B 접하는 포인트
			}
		}
		else
		{
			IntersectVector pTemp = new IntersectVector();
			pTemp.v = lineA;
			pTemp.t = (lineA-lineA).magnitude / (lineB-lineA).magnitude;
			tOut.Add(pTemp); // 운선B폴리곤의 라인A
			
			IntersectVector pTemp2 = new IntersectVector();
			pTemp2.v = lineB;
			pTemp2.t = (lineB-lineA).magnitude / (lineB-lineA).magnitude;
			tOut.Add(pTemp2);
		}
		return tOut.Count>0?true:false;
	}

	/// <summary>
	/// Raycasts from lineA toward lineB, limited to the segment length, against this collider
	/// alone; a hit returns true with the point in intersect, while a null collider, a zero-length
	/// segment or a miss return false with intersect left at Vector3.zero.
	/// </summary>
	public static bool GetIntersectsToMeshCollider( MeshCollider pCollider, Vector3 lineA, Vector3 lineB, out Vector3 intersect)
	{
		intersect = Vector3.zero;

		if (null == pCollider)
			return false;

		if (lineA.x == lineB.x && lineA.y == lineB.y && lineA.z == lineB.z)
			return false;

		Vector3 ab	= lineB-lineA;
		Ray pRay	= new Ray(lineA, ab.normalized);
		RaycastHit pHit;
		
		if (pCollider.Raycast(pRay, out pHit, ab.magnitude) == false)
			return false;

		intersect = pHit.point;
		return true;
	}
	/// <summary>
	/// m must hold a pure rotation: magnitudes come from sums of diagonal terms, Max(0, ...) keeps
	/// rounding from passing a negative to Sqrt, w stays non-negative, and x, y, z take the signs
	/// of the off-diagonal differences. The identity matrix gives w 1 and the rest 0.
	/// </summary>
	public static Quaternion GetQuaternionFromMatrix(Matrix4x4 m) {
		Quaternion q = new Quaternion ();
		
		q.w = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] + m[1,1] + m[2,2] ) ) / 2; 
		q.x = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] - m[1,1] - m[2,2] ) ) / 2; 
		q.y = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] + m[1,1] - m[2,2] ) ) / 2; 
		q.z = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] - m[1,1] + m[2,2] ) ) / 2; 
		
		
		q.x *= Mathf.Sign( q.x * ( m[2,1] - m[1,2] ) );
		q.y *= Mathf.Sign( q.y * ( m[0,2] - m[2,0] ) );
		q.z *= Mathf.Sign( q.z * ( m[1,0] - m[0,1] ) );
		return q;
	}


	/// <summary>
	/// Recurses through every descendant; a null pTarget throws.
	/// </summary>
	public static void ChangeLayer(GameObject pTarget, int iLayer)
	{
		pTarget.layer	= iLayer;
		for (int i = 0; i < pTarget.transform.childCount; ++i)
		{
			Transform pTrans = pTarget.transform.GetChild(i);
			ChangeLayer(pTrans.gameObject, iLayer);
		}
	}

    /// <summary>
    /// Keeps only the text before the first '\0', so a null-padded buffer reads as its content.
    /// </summary>
    public static string RemoveNullChar(string pText)
    {
        string sValue = string.Empty;

        char c;
        for (int i = 0; i < pText.Length; ++i)
        {
            c = pText[i];
            if ('\0' == c)
                break;

            sValue += c;
        }
        return sValue;
    }

	/// <summary>
	/// Lists only non-zero units: days, hours and minutes each as number, tag, space, and seconds
	/// as number, space, tag; 90061 is 1 day, 1 h, 1 min, 1 s. Negative input leaves no unit
	/// positive, so the zero-sum test gives "0 " plus tag_s.
	/// </summary>
	public static string GetDayHourMinSecFromSec(long sec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		long lSec	= sec%60;
		long lMin	= sec/60;
		long lHour	= lMin/60;
		long lDay	= lHour/24;
		lHour %= 24;
		lMin	%= 60;	

		string lreturnString = string.Empty;
        
		if (0 < lDay)
			lreturnString += lDay.ToString() + tag_d + " ";
		if (0 < lHour) 
			lreturnString += lHour.ToString() + tag_h + " ";
		if (0 < lMin)
			lreturnString += lMin.ToString() + tag_m + " ";
		if (0 < lSec)
			lreturnString += lSec.ToString() + " " + tag_s;
		if (0 >= lSec + lMin + lHour + lDay)
			lreturnString = "0 " + tag_s;
		return lreturnString;
	}

	/// <summary>
	/// Rounds with Mathf.RoundToInt, which sends halves to the even neighbour (2.5 becomes 2); the
	/// uint cast turns a negative result into a very large count.
	/// </summary>
	public static string GetDayHourMinSecFromSec(float fSec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		uint iRealSec = (uint)Mathf.RoundToInt(fSec);

		uint lSec	= iRealSec%60;
		uint lMin	= iRealSec/60;
		uint lHour	= lMin/60;
		uint lDay	= lHour/24;
		lHour %= 24;
		lMin	%= 60;	

		string lreturnString = string.Empty;
		if (0 < lDay)
			lreturnString += lDay.ToString() + tag_d + " ";
		if (0 < lHour)
			lreturnString += lHour.ToString() + tag_h + " ";
		if (0 < lMin)
			lreturnString += lMin.ToString() + tag_m + " ";
		if (0 < lSec)
			lreturnString += lSec.ToString() + " " + tag_s;
		if (0 >= lSec + lMin + lHour + lDay)
			lreturnString = "0 " + tag_s;	
		return lreturnString;
	}
	
	/// <summary>
	/// Shows the largest non-zero unit and the next one, each padded to two digits and followed by
	/// its tag, with a space between; smaller units are dropped, and under a minute only unpadded
	/// seconds show. Example: 3725 s is 1 h 2 min 5 s, giving 01 tag_h, space, 02 tag_m.
	/// </summary>
	public static string GetDayHourMinSecFromSec_Max2(float fSec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		uint iRealSec = (uint)Mathf.RoundToInt(fSec);

		uint lSec	= iRealSec%60;
		uint lMin	= iRealSec/60;
		uint lHour	= lMin/60;
		uint lDay	= lHour/24;
		lHour %= 24;
		lMin	%= 60;	
		
		string lreturnString = string.Empty;
		if (0 < lDay)
		{
			if (lDay <= 9 )
				lreturnString += "0" + lDay.ToString() + tag_d + " ";
			else
				lreturnString += lDay.ToString() + tag_d + " ";
			
			if (lHour <= 9)
				lreturnString += "0"+lHour.ToString() + tag_h;
			else
				lreturnString += lHour.ToString() + tag_h;

            return lreturnString;
		}
        else if (0 < lHour)
        {
            if (lHour <= 9)
                lreturnString += "0" + lHour.ToString() + tag_h + " ";
            else
                lreturnString += lHour.ToString() + tag_h + " ";

            if (lMin <= 9)
                lreturnString += "0" + lMin.ToString() + tag_m;
            else
                lreturnString += lMin.ToString() + tag_m;

            return lreturnString;
        }
        else if (0 < lMin)
        {
            if (lMin <= 9)
                lreturnString += "0" + lMin.ToString() + tag_m + " ";
            else
                lreturnString += lMin.ToString() + tag_m + " ";

            if (lSec <= 9)
                lreturnString += "0" + lSec.ToString() + tag_s;
            else
                lreturnString += lSec.ToString() + tag_s;

            return lreturnString;
        }
        lreturnString += lSec.ToString() + tag_s;
        return lreturnString;
	}
	
	/// <summary>
	/// Same unit choice as GetDayHourMinSecFromSec_Max2 without padding: 3725 s gives 1 tag_h,
	/// space, 2 tag_m.
	/// </summary>
	public static string GetDayHourMinSecFromSec_Max22(float fSec, string tag_d, string tag_h, string tag_m, string tag_s)
	{
		uint iRealSec = (uint)Mathf.RoundToInt(fSec);

		uint lSec	= iRealSec%60;
		uint lMin	= iRealSec/60;
		uint lHour	= lMin/60;
		uint lDay	= lHour/24;
		lHour %= 24;
		lMin	%= 60;	
		
		string lreturnString = string.Empty;
		if (0 < lDay)
		{
			lreturnString += lDay.ToString() + tag_d + " ";
			lreturnString += lHour.ToString() + tag_h;

            return lreturnString;
		}
        else if (0 < lHour)
        {
            lreturnString += lHour.ToString() + tag_h + " ";
            lreturnString += lMin.ToString() + tag_m;

            return lreturnString;
        }
        else if (0 < lMin)
        {
            lreturnString += lMin.ToString() + tag_m + " ";
            lreturnString += lSec.ToString() + tag_s;

            return lreturnString;
        }
        lreturnString += lSec.ToString() + tag_s;
        return lreturnString;
	}


    /// <summary>
    /// Returns the same text as GetDayHourMinSecFromSec_Max22.
    /// </summary>
    public static string GetDayHourMinSecFromSec_Max3(float fSec, string tag_d, string tag_h, string tag_m, string tag_s)
    {
        uint iRealSec = (uint)Mathf.RoundToInt(fSec);

        uint lSec = iRealSec % 60;
        uint lMin = iRealSec / 60;
        uint lHour = lMin / 60;
        uint lDay = lHour / 24;
        lHour %= 24;
        lMin %= 60;

        string lreturnString = string.Empty;
        if (0 < lDay)
        {
            if (lDay <= 9)
                lreturnString += lDay.ToString() + tag_d + " ";
            else
                lreturnString += lDay.ToString() + tag_d + " ";

            if (lHour <= 9)
                lreturnString += lHour.ToString() + tag_h;
            else
                lreturnString += lHour.ToString() + tag_h;

            return lreturnString;
        }
        else if (0 < lHour)
        {
            if (lHour <= 9)
                lreturnString += lHour.ToString() + tag_h + " ";
            else
                lreturnString += lHour.ToString() + tag_h + " ";

            if (lMin <= 9)
                lreturnString += lMin.ToString() + tag_m;
            else
                lreturnString += lMin.ToString() + tag_m;

            return lreturnString;
        }
        else if (0 < lMin)
        {
            if (lMin <= 9)
                lreturnString += lMin.ToString() + tag_m + " ";
            else
                lreturnString += lMin.ToString() + tag_m + " ";

            if (lSec <= 9)
                lreturnString += lSec.ToString() + tag_s;
            else
                lreturnString += lSec.ToString() + tag_s;

            return lreturnString;
        }
        lreturnString += lSec.ToString() + tag_s;
        return lreturnString;
    }

    /// <summary>
    /// Always hours, minutes and seconds, two digits each with the tag right after and no spaces;
    /// hours wrap at 24, so 90061 gives 01 tag_h 01 tag_m 01 tag_s.
    /// </summary>
    public static string GetDayHourMinSecFromSec_Max3_Hms(long sec, string tag_h, string tag_m, string tag_s)
    {
        long lSec = sec % 60;
        long lMin = sec / 60;
        long lHour = lMin / 60;
        lHour %= 24;
        lMin %= 60;
        lHour %= 24;
        lMin %= 60;
        string lreturnString = string.Empty;

        if (lHour <= 9)
            lreturnString += "0" + lHour.ToString() + tag_h;
        else
            lreturnString += lHour.ToString() + tag_h;

        if (lMin <= 9)
            lreturnString += "0" + lMin.ToString() + tag_m;
        else
            lreturnString += lMin.ToString() + tag_m;

        if (lSec <= 9)
            lreturnString += "0" + lSec.ToString() + tag_s;
        else
            lreturnString += lSec.ToString() + tag_s;

        return lreturnString;
    }

	/// <summary>
	/// Copies the digits backwards, adding a comma after every third one unless it was the first
	/// character, then reverses: 1234567 becomes 765,432,1 and then 1,234,567, while 123456 gets no
	/// leading comma.
	/// </summary>
	public static string GetCommaNumber(long lNumber) 
	{
		string szTmp	= lNumber.ToString();
		string szTmp2	= string.Empty;
		
		int iIndex	= 0;
		for (int i = (szTmp.Length-1); 0 <= i; --i)
		{
			szTmp2 += szTmp[i];
			++iIndex;
			if (3 == iIndex)
			{
				iIndex = 0;
				if (0 == i)
					break;

				szTmp2 += ",";
			}
		}

		szTmp = string.Empty;
		for (int i = (szTmp2.Length-1); 0 <= i; --i)
			szTmp += szTmp2[i];
		
		return szTmp;
	}
		
	/// <summary>
	/// Negative values are clamped, so -5 prints 0.
	/// </summary>
	public static string GetCommaNumber(int iNumber)
	{
		if(iNumber < 0)
			iNumber =  0;

		return GetCommaNumber((long)((uint)iNumber));
	}

    /// <summary>
    /// Truncates rather than rounds: two decimals under 10, one under 100, none otherwise, with k
    /// below one million and m above. Example: 12345 is 12.345, times 10 truncated to 123, giving
    /// 12.3k; 999999 gives 999k. Values under 1000 print unchanged.
    /// </summary>
    public static string GetUnitNumer(int iNumber)
    {
        if (iNumber < 1000)
            return iNumber.ToString();

        if (iNumber < 1000000)
        {
            float fNewValue = iNumber / 1000.0f;
            if (fNewValue < 10.0f)
            {
                int iNewNUm = (int)(fNewValue * 100.0f);
                fNewValue = iNewNUm / 100.0f;
            }
            else if (fNewValue < 100.0f)
            {
                int iNewNUm = (int)(fNewValue * 10.0f);
                fNewValue = iNewNUm / 10.0f;
            }
            else
                fNewValue = (int)fNewValue;

            return fNewValue.ToString() + "k";
        }

        float fNewValue2 = iNumber / 1000000.0f;
        if (fNewValue2 < 10.0f)
        {
            int iNewNUm = (int)(fNewValue2 * 100.0f);
            fNewValue2 = iNewNUm / 100.0f;
        }
        else if (fNewValue2 < 100.0f)
        {
            int iNewNUm = (int)(fNewValue2 * 10.0f);
            fNewValue2 = iNewNUm / 10.0f;
        }
        else
            fNewValue2 = (int)fNewValue2;

        return fNewValue2.ToString() + "m";
    }



	/// <summary>
	/// NaN fails both comparisons and yields -1.
	/// </summary>
	public static int GetNormalize(float fValue)
	{
		if (fValue == 0.0f)
			return 0;
		else if (fValue > 0.0f)
			return 1;
		
		return -1;
	}

	
	/// <summary>
	/// Turns pTarget about the world Z axis by the angle between its up vector and Dir, negative
	/// when Dir lies on its right side, so in the XY plane up ends along Dir. Example: up (0,1,0),
	/// right (1,0,0) and Dir (1,0,0) give 90 degrees and a -90 turn, pointing up along +X.
	/// </summary>
	public static void RotateToDir( GameObject pTarget, Vector3 Dir)
	{		
		Dir.Normalize();	

		float fLen = Vector3.Dot(pTarget.transform.right, Dir);
		if (fLen > 0.0f)
		{
			float fCosTheta = Vector3.Dot(pTarget.transform.up, Dir);
			// Clamping keeps Acos in its domain when rounding pushes the dot product past ±1; a
			// zero Dir stays zero after Normalize and gets a +90 turn from the else branch.
			if (fCosTheta > 1.0f) fCosTheta = 1.0f;
			else if (fCosTheta < -1.0f) fCosTheta = -1.0f;

			float fTheta1 = Mathf.Acos(fCosTheta);
			float fTheta2 = -57.29578f * fTheta1;

            if(float.IsNaN(fCosTheta) || float.IsNaN(fTheta2) || float.IsNaN(fTheta1))
            {
                Debug.Log("NaN");
            }

			pTarget.transform.rotation = Quaternion.AngleAxis(fTheta2, Vector3.forward)*pTarget.transform.rotation;
		}
		else
		{
			float fCosTheta = Vector3.Dot(pTarget.transform.up, Dir);
			if (fCosTheta > 1.0f) fCosTheta = 1.0f;
			else if (fCosTheta < -1.0f) fCosTheta = -1.0f;
            
			float fTheta1 = Mathf.Acos(fCosTheta);
			float fTheta2 = 57.29578f * fTheta1;

            if (float.IsNaN(fCosTheta) || float.IsNaN(fTheta2) || float.IsNaN(fTheta1))
            {
                Debug.Log("NaN");
            }

			pTarget.transform.rotation = Quaternion.AngleAxis(fTheta2, Vector3.forward)*pTarget.transform.rotation;
		}
	}
	/// <summary>
	/// Applies only the fraction t of that turn, so repeated calls with a small t ease toward Dir;
	/// t 1 is the full turn.
	/// </summary>
	public static void RotateToDir(GameObject pTarget, Vector3 Dir, float t)
	{
		Dir.Normalize();
			
		float fLen = Vector3.Dot(pTarget.transform.right, Dir);
		if (fLen > 0.0f)
		{
			float fCosTheta = Vector3.Dot(pTarget.transform.up, Dir);
			if (fCosTheta > 1.0f) fCosTheta = 1.0f;
			else if (fCosTheta < -1.0f) fCosTheta = -1.0f;

			float fTheta1 = Mathf.Acos(fCosTheta);
			float fTheta2 = -57.29578f * fTheta1;

            if (float.IsNaN(fCosTheta) || float.IsNaN(fTheta2) || float.IsNaN(fTheta1))
            {
                Debug.Log("NaN");
            }
			
			pTarget.transform.rotation = Quaternion.AngleAxis(fTheta2*t, Vector3.forward)*pTarget.transform.rotation;
		}
		else
		{
			float fCosTheta = Vector3.Dot(pTarget.transform.up, Dir);
			if (fCosTheta > 1.0f) fCosTheta = 1.0f;
			else if (fCosTheta < -1.0f) fCosTheta = -1.0f;
			
			float fTheta1 = Mathf.Acos(fCosTheta);
			float fTheta2 = 57.29578f * fTheta1;

            if (float.IsNaN(fCosTheta) || float.IsNaN(fTheta2) || float.IsNaN(fTheta1))
            {
                Debug.Log("NaN");
            }
			
			pTarget.transform.rotation = Quaternion.AngleAxis(fTheta2*t, Vector3.forward)*pTarget.transform.rotation;
		}
	}

    public static string GetStringFrom(byte[] pArry)
    {
        return Encoding.UTF8.GetString(pArry, 0, pArry.Length);
    }


	/// <summary>
	/// Keeps empty pieces between adjacent separators but none after a trailing one, since the loop
	/// stops on an empty remainder: "a,,b," split on "," adds a, an empty string and b. A null pSrc
	/// adds nothing.
	/// </summary>
	public static void GetTokens(string pSrc, string divid, List<string> tOut)
	{
		if (pSrc == null)
			return;

		while (true)
		{
			if (pSrc.Length <= 0)
				break;

			int iIndex	= pSrc.IndexOf(divid);
			if (iIndex == -1)
			{
				tOut.Add(pSrc);
				break;
			}

			string lastStr	= pSrc.Substring(0, iIndex);
			tOut.Add(lastStr);

			pSrc = pSrc.Remove(0, iIndex + divid.Length);
		}
	}

	/// <summary>
	/// Sums character codes, first shifting those at positions 2, 3, 5 and 7 left by their position
	/// and inverting the bits at 2 and 5; the decimal result can be negative. Example: "ab" gives
	/// 195, and "abc" adds ~(99 &lt;&lt; 2) = -397 for -202.
	/// </summary>
	public static string GetScretPasswordFrom(string pAccount)
	{
		int iCode = 0;
		for (int i = 0; i < pAccount.Length; ++i)
		{
			int iTemp = pAccount[i];
			
			switch (i)
			{
			case 2:
				iTemp <<= 2;
				iTemp= ~iTemp;
				break;

			case 3:
				iTemp <<= 3;
				break;

			case 5:
				iTemp <<= 5;
				iTemp= ~iTemp;
				break;

			case 7:
				iTemp <<= 7;
				break;
			}
			iCode	+= iTemp;
		}

		return iCode.ToString();
	}

	
	/// <summary>
	/// Returns the first GetPacketSize() bytes of the written packet as comma-separated decimals
	/// without a trailing comma.
	/// </summary>
	public static string GetScretIDFrom(string pAccount)
	{
		string sTemp = string.Empty;
		PacketWriter pWriter	= new PacketWriter(1024);
		
		// No platform account (PlayCenter.GetId() gives null) gives an empty ID; LoadingSceneUI reports it.
		pAccount = pAccount ?? string.Empty;
		pWriter.AddString(pAccount, pAccount.Length);
		byte[] pData	= pWriter.GetPacketData();


		for (int i = 0; i < pWriter.GetPacketSize(); ++i)
		{
			sTemp += pData[i];
			if (i < pWriter.GetPacketSize()-1)
				sTemp += ",";
		}
		return sTemp;
	}

	/// <summary>
	/// Odd-position character codes go into a and twice each even index into b, so even-position
	/// characters count only by position; the result is ~(a + b). Example: "ab" gives ~98 = -99, an
	/// empty string ~0 = -1.
	/// </summary>
	public static int GetScretCodeFrom(string pTxt)
	{
		int a = 0;
		int b = 0;
		for (int i = 0; i < pTxt.Length; ++i)
		{
			int tmp = i%2;
			if (tmp == 1)
				a += pTxt[i];
			else
				b += (i<<1);
		}
		a += b;

		a = ~a;
		return a;
	}

}
