// Stand-in for the FPS kit's bullet: here a shot is a ray, so no bullet object flies.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
}
