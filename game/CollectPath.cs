using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs in the editor too, so OnDrawGizmos draws the path while editing; points must be filled or
/// the gizmo code throws.
/// </summary>
[ExecuteInEditMode]
public class CollectPath : MonoBehaviour
{
    public GameObject[] points;
    public Color color = new Color(0.74f, 0.2f, 0.27f, 1f);

    bool isValidPath;

    int dirCacheIndex = -1;
    Vector3 dirCachePosition = Vector3.zero;
    Vector3 dirCache = Vector3.zero;

    int perCacheIndex = -1;
    Vector3 perCachePosition = Vector3.zero;

    Vector3[] segCache;
    
    LineRenderer lineRenderer;
    float perCache;

    public void OnDrawGizmos()
    {
        Gizmos.color = color;

        int start = 0;
        // Unused; the loop below walks every point and skips only the last when drawing splines.
        int end = points.GetLength(0) - 1;

        for (var i = 0; i < points.GetLength(0); i++)
        {
            GameObject myObj = points[i];

            if (i != 0)
            {
	            Gizmos.DrawSphere(myObj.transform.position, 0.2f);
            }
	        else
            {
                // This is the start so draw a big chunky cube
                Gizmos.DrawCube(myObj.transform.position, new Vector3(0.4f, 0.4f, 0.4f));
            }
            
            var lastObject = false;
	        if (i == points.Length - 1)
            {
                lastObject = true;
            }

	        // The last point has no following segment, so only points before it start a spline
	        // piece.
	        if (lastObject == false)
            {
                DisplayCatmullRomSpline(i);
            }
        }
    }

    /// <summary>
    /// Caches the segment vectors once; moving points after Start leaves segCache stale for
    /// percentTraveledOnPathSegment.
    /// </summary>
    public void Start()
    {
        LineRenderer myLineRend = (LineRenderer)this.gameObject.GetComponent(typeof(LineRenderer));
        if (myLineRend != null)
        {
            lineRenderer = myLineRend;
        }
        
        int pointsLength = points.GetLength(0);
        
        // An empty points array leaves isValidPath false, so every index lookup then returns -1
        // and the query methods return zero.
        if (pointsLength > 0)
        {
            isValidPath = true;
 
            if (this.lineRenderer != null)
            {
                this.lineRenderer.SetVertexCount(pointsLength);
            }
 
            this.segCache = new Vector3[pointsLength];
            for (var i = 0; i < this.segCache.GetLength(0); i++)
            {
                this.segCache[i] = this.pathSegment(i);
                if (this.lineRenderer != null)
                {
                    this.lineRenderer.SetPosition(i, this.points[i].transform.position);
                }
            }
        }
    }
 
    public bool valid ()
    {
        return this.isValidPath;
    }

    /// <summary>
    /// Returns the vector from position to the mapped point, not normalised; the last index and
    /// position are cached so repeated calls with the same arguments skip the subtraction.
    /// </summary>
    public Vector3 directionWithPositionAndIndex(Vector3 position, int index)
    {
        index = this.mapIndex(index);
        if (index < 0)
        {
            return Vector3.zero;
        }
        
        if (this.dirCacheIndex == index && this.dirCachePosition == position)
        {
            return this.dirCache;
        }
        
        this.dirCacheIndex = index;
        this.dirCachePosition = position;
        this.dirCache = (this.points[index].transform.position - position);
	    
        return this.dirCache;
    }
 
    /// <summary>
    /// Fraction of the segment ending at index that is already covered, judged by straight-line
    /// distance to its end point. Example: segment length 4, distance left 1, gives 0.75; it goes
    /// negative when farther away than the segment is long.
    /// </summary>
    public float percentTraveledOnPathSegment(Vector3 position, int index)
    {
        index = this.mapIndex(index);
        if (index < 0)
        {
            return 0.0f;
        }
        if (this.perCacheIndex == index && this.perCachePosition == position)
        {
            return this.perCache;
        }
        
        this.perCacheIndex = index;
        this.perCachePosition = position;

        Vector3 fromPointToPoint = this.segCache[index];
        Vector3 fromPointToPlayer = this.directionWithPositionAndIndex(position, index);
        this.perCache = 1.0f - Mathf.Abs(fromPointToPlayer.magnitude / fromPointToPoint.magnitude);
        
        return perCache;
    }

    /// <summary>
    /// Wraps indexes past the end back onto the path, so with 5 points index 7 maps to 2; negative
    /// indexes and an invalid path give -1.
    /// </summary>
    public int mapIndex(int index)
    {
        if (this.isValidPath == false || index < 0)
        {
            return -1;
        }

        if (this.isValidPath && index >= this.points.GetLength(0))
        {
            index %= points.GetLength(0);
        }

        return index;
    }
 
    /// <summary>
    /// Segment i runs from the previous point to point i; segment 0 wraps from the last point,
    /// treating the path as a loop.
    /// </summary>
    Vector3 pathSegment(int index)
    {
        index = this.mapIndex(index);
        if (index < 0)
        {
            return Vector3.zero;
        }
        
        var prevIndex = index - 1;
        if (index == 0)
        {
            prevIndex = this.points.GetLength(0) - 1;
        }
        
        return (this.points[index].transform.position - this.points[prevIndex].transform.position);
    }

    /// <summary>
    /// Standard uniform Catmull-Rom form: at t = 0 it yields p1 and at t = 1 it yields p2, so
    /// neighbouring pieces meet.
    /// </summary>
    Vector3 ReturnCatmullRom(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        
        //The coefficients of the cubic polynomial (except the 0.5f * which I added later for performance)
        Vector3 a = 2f * p1;
        Vector3 b = p2 - p0;
        Vector3 c = 2f * p0 - 5f * p1 + 4f * p2 - p3;
        Vector3 d = -p0 + 3f * p1 - 3f * p2 + p3;
        
        //The cubic polynomial: a + b * t + c * t^2 + d * t^3
        Vector3 pos = 0.5f * (a + (b * t) + (c * t * t) + (d * t * t * t));
        
        return pos;
    }

    /// <summary>
    /// Draws the curve between points[pos] and points[pos + 1] with 10 straight steps, then closes
    /// the gap to p2.
    /// </summary>
    void DisplayCatmullRomSpline(int pos)
    {
        
        //The 4 points we need to form a spline between p1 and p2
        Vector3 p0 = points[ClampListPos(pos - 1)].transform.position;
        Vector3 p1 = points[pos].transform.position;
        Vector3 p2 = points[ClampListPos(pos + 1)].transform.position;
        Vector3 p3 = points[ClampListPos(pos + 2)].transform.position;
        
        //The start position of the line
        Vector3 lastPos = Vector3.zero;
        
        //The spline's resolution
        //Make sure it's is adding up to 1, so 0.3 will give a gap, but 0.2 will work
        float resolution = 0.1f;
        
        //How many times should we loop?
        int loops = Mathf.FloorToInt(1f / resolution);
        
        for (int i = 0; i < loops; i++)
        {
            //Which t position are we at?
            float t = i * resolution;
            
            //Find the coordinate between the end points with a Catmull-Rom spline
            Vector3 newPos = ReturnCatmullRom(t, p0, p1, p2, p3);
            
            //Nothing to draw on the first step
            if (i == 0)
            {
                lastPos = newPos;
            }
            else
            {
                //Draw this line segment
                Gizmos.DrawLine(lastPos, newPos);
                lastPos = newPos;
            }
        }
        //Draw the last segment
        Gizmos.DrawLine(lastPos, p2);
    }

    Vector3 GetCatmullRomPos(int pos, float t)
    {
        
        //The 4 points we need to form a spline between p1 and p2
        Vector3 p0 = points[ClampListPos(pos - 1)].transform.position;
        Vector3 p1 = points[pos].transform.position;
        Vector3 p2 = points[ClampListPos(pos + 1)].transform.position;
        Vector3 p3 = points[ClampListPos(pos + 2)].transform.position;
        
        //The start position of the line
        Vector3 lastPos = Vector3.zero;

        return ReturnCatmullRom(t, p0, p1, p2, p3);
    }
    
    
    /// <summary>
    /// Wraps neighbour indexes for a closed loop: -1 becomes the last point, Length becomes 0 and
    /// Length + 1 becomes 1. Larger overshoots are not handled, so pos + 2 only works while pos is
    /// at most Length - 1.
    /// </summary>
    int ClampListPos(int pos)
    {
        if (pos < 0)
        {
            pos = points.Length - 1;
        }

        if (pos > points.Length)
        {
            pos = 1;
        }
        else if (pos > points.Length - 1)
        {
            pos = 0;
        }

        return pos;
    }
    
    //
	// End Main Displaying
	//
    
    //
	// Position calculation.  We base this off of the percentageOnPath.  We then calculate the distance between
	// each control point.  We get the percentage they are of the total path then figure out which two points
	// we are traveling between.
    //
    
    public Vector3 GetPositionOnPath(float percentOnPath)
    {
        
        // Input outside 0..1 is clamped, so 1.25 lands on the end of the path.
        percentOnPath = Mathf.Clamp(percentOnPath, 0f, 1f);
        
        //is the pathLength the total length of the path?
        float totalLength = 0f;
        
        List<float> distances = new List<float>();
        // Chord lengths between consecutive points, not curve lengths, weight each piece; fewer
        // than two points leaves the list empty and the result falls back to piece 0 at t = 0.
        for (int i = 1; i < points.Length; i++)
        {
            float distance = Vector3.Distance(points[i - 1].transform.position, points[i].transform.position);
            
            totalLength += distance;
            distances.Add(distance);
        }
        
        //How much have we traveled already?
        float currentLength = 0f;
        //How much have we traveled including the distance of the between point we are going
        float nextLength = 0f;
        
        int pointIndex = 0;
        float betweenPointPerc = 0f;
        for (int i = 0; i < distances.Count; i++)
        {
            // Turns each length into its share of the total. Example: lengths 1 and 3 give shares
            // 0.25 and 0.75, so 0.5 falls in piece 1 at (0.5 - 0.25) / 0.75 = 1/3. Points that all
            // coincide divide by zero here.
            distances[i] = distances[i] / totalLength;
            
            nextLength += distances[i];
            
            
            if (percentOnPath >= currentLength && percentOnPath <= nextLength)
            {
                pointIndex = i;
                betweenPointPerc = (percentOnPath - currentLength) / (nextLength - currentLength);
                
                break;
            }
            
            currentLength = nextLength;
        }
        
        
        return GetCatmullRomPos(pointIndex, betweenPointPerc);
    }
}
