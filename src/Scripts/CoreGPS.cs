/*
 * Computes great-circle distances in metres between two coordinate pairs held in Degree, on a
 * sphere of radius EARTH_RADIUS. There are two formulas: the haversine form in float and the
 * spherical law of cosines in double. Both methods read X as latitude and Y as longitude in
 * degrees, convert them through radians first, and round the result to four decimal places. Start
 * runs both methods on one fixed pair of points and shows the two results together.
 */
using UnityEngine;

public class Degree
{
    float x, y;
    public Degree(float x, float y)
    {
        this.X = x;
        this.Y = y;
    }

    public float X
    {
        get
        {
            return x;
        }

        set
        {
            x = value;
        }
    }

    public float Y
    {
        get
        {
            return y;
        }

        set
        {
            y = value;
        }
    }
}


public class CoreGPS
{
    const float EARTH_RADIUS = 6378137.0f;//地球半径

    void Start()
    {
        float distance = GetDistance(new Degree(116.41201719439787f, 39.947544477443196f), new Degree(116.41292691239062f, 39.94791819142153f));
        float googleDistance = GetDistanceGoogle(new Degree(116.41201719439787f, 39.947544477443196f), new Degree(116.41292691239062f, 39.94791819142153f));
        CommonController.ShowMessage(distance+" "+googleDistance,2);
    }

    /// <summary>
    /// 角度到弧
    /// </summary>
    static float radians(float d)
    {
        return d * Mathf.PI / 180.0f;
    }

    /// <summary>
    /// 弧到角度 
    /// </summary>
    static float degrees(float d)
    {
        return d * 180.0f / Mathf.PI;
    }

    /// <summary>
    /// 返回球面距离
    /// </summary>
    /// <param name="Degree1"></param>
    /// <param name="Degree2"></param>
    /// <returns></returns>
    public static float GetDistance(Degree Degree1, Degree Degree2)
    {
        // X is treated as latitude here, so a and b below are the latitude and longitude
        // differences in radians.
        float radLat1 = radians(Degree1.X);
        float radLat2 = radians(Degree2.X);
        float a = radLat1 - radLat2;
        float b = radians(Degree1.Y) - radians(Degree2.Y);

        // Haversine formula; scaling by 10000, rounding and dividing keeps four decimals, e.g.
        // 123.456789 becomes 1234567.89, rounds to 1234568 and gives 123.4568.
        return Mathf.Round((2 * Mathf.Asin(Mathf.Sqrt(Mathf.Pow(Mathf.Sin(a / 2), 2) + Mathf.Cos(radLat1) * Mathf.Cos(radLat2) * Mathf.Pow(Mathf.Sin(b / 2), 2))) * EARTH_RADIUS) * 10000f) / 10000f;
    }

    public static float GetDistanceGoogle(Degree Degree1, Degree Degree2)
    {
        float lat1 = radians(Degree1.X);
        float lng1 = radians(Degree1.Y);
        float lat2 = radians(Degree2.X);
        float lng2 = radians(Degree2.Y);
        // Law of cosines computed in double; for very close points the Acos argument is near 1,
        // where rounding loses precision and a value slightly above 1 gives NaN.
        return (float)(System.Math.Round(System.Math.Acos(System.Math.Cos(lat1) * System.Math.Cos(lat2) * System.Math.Cos(lng1 - lng2) + System.Math.Sin(lat1) * System.Math.Sin(lat2)) * EARTH_RADIUS * 10000) / 10000);
    }
}
