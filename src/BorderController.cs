/*
 * Each frame, sizes and places up to four edge objects just outside the camera's view so they
 * follow the visible screen edges. The screen's top-right corner becomes an offset from the
 * camera, giving half the visible width and height. That offset sets both the borders' positions
 * and their stretched scale.
 */
using UnityEngine;

public class BorderController : MonoBehaviour
{
	public Camera myCamera;

	[Space]
	public GameObject topBorder;
	public float topBorderYOffset;

	[Space]
	public GameObject bottomBorder;
	public float bottomBorderYOffset;

	[Space]
	public GameObject leftBorder;
	public float leftBorderXOffset;

	[Space]
	public GameObject rightBorder;
	public float rightBorderXOffset;

	[Space]
	public float zOffset;

	void Start()
	{
	}

	void Update()
	{
		// The top-right screen corner, minus the camera position, leaves the half-width and
		// half-height of the view in x and y.
		Vector3 worldPos = myCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, zOffset));
		worldPos -= myCamera.transform.position;
        Vector3 vec3 = worldPos;
        // Top and bottom borders get an x scale of 2.1 half-widths, a little wider than the view,
        // and a y scale of 1. Adding the collider's extents pushes each border outward so its
        // inner edge sits on the screen edge plus its offset.
        vec3.y = 1;
        vec3.x *= 2.1f;

        Vector3 z;

        // An unassigned border is skipped.
        if (topBorder)
        {
            // Starting from the camera position keeps the border centred on the camera along x;
            // only y and z are shifted.
            z = myCamera.transform.position;
            z.y += worldPos.y + topBorder.GetComponent<Collider2D>().bounds.extents.y + topBorderYOffset;
            z.z += zOffset;
            topBorder.transform.position = z;
            topBorder.transform.localScale = vec3;
        }

        if (bottomBorder)
        {
            z = myCamera.transform.position;
            z.y -= worldPos.y + bottomBorder.GetComponent<Collider2D>().bounds.extents.y + bottomBorderYOffset;
            z.z += zOffset;
            bottomBorder.transform.position = z;
            bottomBorder.transform.localScale = vec3;
        }

        // Side borders swap roles: x scale 1 and y scale 2.1 half-heights, so they cover the full
        // view height.
        vec3 = worldPos;
        vec3.x = 1;
        vec3.y *= 2.1f;

        if (leftBorder)
        {
            z = myCamera.transform.position;
            z.x -= worldPos.x + leftBorder.GetComponent<Collider2D>().bounds.extents.x + leftBorderXOffset;
            z.z += zOffset;
            leftBorder.transform.position = z;
            leftBorder.transform.localScale = vec3;
        }

        if (rightBorder)
        {
            z = myCamera.transform.position;
            z.x += worldPos.x + rightBorder.GetComponent<Collider2D>().bounds.extents.x + rightBorderXOffset;
            z.z += zOffset;
            rightBorder.transform.position = z;
            rightBorder.transform.localScale = vec3;
        }
    }
}
