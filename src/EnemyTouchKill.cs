/*
 * Moves the object back and forth along direction each frame. It goes either at a constant speed
 * or with a step that grows with the square of how far it is from the end it left. distance tracks
 * progress along the path, movePositive flips at each end, and pos and neg mirror the current
 * heading. displacement holds only the current frame's motion; when usedForPlatform is set the
 * transform is left alone, so displacement is the only record of that motion.
 */
using UnityEngine;

public class EnemyTouchKill : MonoBehaviour
{
    public float maxDistance;
    public float distance;
    public Vector3 direction;
    public Vector3 displacement;
    public float speed;
    public bool movePositive;
    public bool constantSpeed;
    public float expoConstant;
    public bool usedForPlatform;
    public MovingPlatform2 platform;
    public bool pos;
    public bool neg;
    public bool deadly;
	
    /// <summary>
    /// In exponential mode the path runs from expoConstant to maxDistance plus expoConstant.
    /// Starting at distance 0 would give a zero step forever, since each step is multiplied by
    /// distance squared.
    /// </summary>
    void Start()
    {
        maxDistance += expoConstant;
        distance = expoConstant;

        if(usedForPlatform)
        {

        }
    }

    void Update()
    {
        displacement = Vector3.zero;

        if(constantSpeed)
        {
            // When MovePositive reaches the end it flips movePositive, so MoveNegative starts
            // moving back within the same frame.
            MovePositive();
            MoveNegative();
        }
        else if(!constantSpeed)
        {
            MovePositiveExpo();
            MoveNegativeExpo();
        }
    }

    void FixedUpdate()
    {
        
    }

    void LateUpdate()
    {
        
    }

    void MovePositiveExpo()
    {
        if (distance <= maxDistance && movePositive)
        {
            neg = false;
            pos = true;
                

            // For example, maxDistance 2, speed 1, a 0.02 s frame and distance 1 give a step of
            // 0.04.
            displacement += direction * maxDistance * speed * Time.deltaTime * distance * distance;
            if(!usedForPlatform)
                transform.position += direction * maxDistance * speed * Time.deltaTime * distance * distance;

            distance += maxDistance * speed * Time.deltaTime * distance * distance;
        }
        else
        {
            movePositive = false;
        }
    }

    void MoveNegativeExpo()
    {
        if (distance >= expoConstant && !movePositive)
        {
            pos = false;
            neg = true;
                

            // This factor is the distance from the far end plus expoConstant, so the return trip
            // also starts slowly and speeds up.
            displacement -= direction * maxDistance * speed * Time.deltaTime * (maxDistance - distance + expoConstant) * (maxDistance - distance + expoConstant);
            if(!usedForPlatform)
                transform.position -= direction * maxDistance * speed * Time.deltaTime * (maxDistance - distance + expoConstant) * (maxDistance - distance + expoConstant);
            distance -= maxDistance * speed * Time.deltaTime * (maxDistance - distance + expoConstant) * (maxDistance - distance + expoConstant);
        }
        else
        {
            movePositive = true;
        }
    }

    void MovePositive()
    {
        if(distance < maxDistance && movePositive)
        {
            neg = false;
            pos = true;

            displacement += direction * speed * Time.deltaTime;
            
            if(!usedForPlatform)
            {
                transform.position += displacement;
            }

            distance += speed * Time.deltaTime;
        }
        else
        {
            movePositive = false;
        }
    }
    void MoveNegative()
    {
        if (distance > 0 && !movePositive)
        {
            pos = false;
            neg = true;

            displacement -= direction * speed * Time.deltaTime;
            
            if(!usedForPlatform)
            {
                transform.position += displacement;
            }

            distance -= speed * Time.deltaTime;
        }
        else
        {
            movePositive = true;            
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }
}
