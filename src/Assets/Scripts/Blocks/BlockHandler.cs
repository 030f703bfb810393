/*
 * Manages one level block's renderers and pit pieces. Init caches the block's transform, every
 * child renderer including inactive ones, and the colliders under up to three pit models, and it
 * must run before the other methods, which walk those cached arrays. Every two seconds of unpaused
 * play, Update measures the player's distance and switches detail renderers on or off. ENV_BASIC
 * renderers are left alone by both the distance pass and the detail switch. Outside callers pick
 * random pits with EnablePits and set lightmap indices on the whole block or on named sub-objects.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class BlockHandler : MonoBehaviour
{
    public int     blockType;
    public int     blockDir;
    public bool    recycle;
    public float   distTimer;

    public Transform        blockTransform;
    public MeshRenderer     blockRenderer;
    public Transform        playerTransform;

    // CACHED REFERENCES
    Component[]     objectsRendererList;
    /// <summary>
    /// Colliders on or under pit models 0, 1 and 2. EnablePits uses entries 0 and 1 of each list,
    /// so every pit model needs at least two colliders.
    /// </summary>
    Component[]     pitsColliderList01;
    Component[]     pitsColliderList02;
    Component[]     pitsColliderList03;
    /// <summary>
    /// Assigned from outside. Init reads its Length, so it must be non-null before Init runs.
    /// </summary>
    public MeshRenderer[]     pitsRendererList;

    /// <summary>
    /// -1 marks type and direction as unassigned. distTimer starts at 2, so the first unpaused
    /// Update runs the distance check at once instead of waiting two seconds.
    /// </summary>
    public BlockHandler()
    {
        blockType          = -1;
        blockDir           = -1;
        distTimer          = 2.0f;
    }

    public virtual void Init()
    {
        blockTransform = transform;
        // Uses the legacy renderer shortcut. blockRenderer stays unset when the block has no
        // renderer of its own.
        if(renderer != null)
            blockRenderer = (MeshRenderer)renderer;

        // includeInactive is true, so objects deactivated by EnableLightsFx stay in the list and
        // can be reactivated later.
        objectsRendererList = blockTransform.GetComponentsInChildren( typeof(Renderer), true );

        if(pitsRendererList.Length > 0) pitsColliderList01 = pitsRendererList[0].GetComponentsInChildren(typeof(Collider), true);
        if(pitsRendererList.Length > 1) pitsColliderList02 = pitsRendererList[1].GetComponentsInChildren(typeof(Collider), true);
        if(pitsRendererList.Length > 2) pitsColliderList03 = pitsRendererList[2].GetComponentsInChildren(typeof(Collider), true);
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        float deltaTime = Time.deltaTime;
        // Caps a frame at one sixteenth of a second: a 0.5 s hitch advances the timer by only
        // 0.0625.
        if( deltaTime > 0.0625f ) deltaTime = 0.0625f;

        distTimer += deltaTime;
        if( distTimer >= 2.0f )
        {
            // CULLING OFF USING DISTANCE

            if( playerTransform != null )
            {
                Renderer curRenderer = null;

                // The timer resets only when a player transform is known. Without one it stays at
                // 2 or more, and the check is retried every frame.
                distTimer = 0;
                float dist = Vector3.Distance( playerTransform.position, blockTransform.position );

                // Within 180 units every renderer except ENV_BASIC and LIGHT_FX is switched on. A
                // LIGHT_FX renderer hidden by the far pass stays hidden when the player comes
                // back.
                if( dist < 180.0f )
                {
                    foreach( Renderer renderer in objectsRendererList )
                    {
                        curRenderer = renderer;
                        if( !curRenderer.enabled )
                        {
                            if( !curRenderer.CompareTag(StageHandler.ENV_BASIC) && !curRenderer.CompareTag(StageHandler.LIGHT_FX) )
                                curRenderer.enabled = true;
                        }
                    }
                }
                else
                {
                    foreach( Renderer renderer in objectsRendererList )
                    {
                        curRenderer = renderer;
                        if( curRenderer.enabled )
                        {
                            // The far pass also hides LIGHT_FX renderers; only ENV_BASIC ones keep
                            // their state.
                            if( !curRenderer.CompareTag(StageHandler.ENV_BASIC) )
                                curRenderer.enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forces every non-ENV_BASIC renderer to the given state, including the LIGHT_FX ones the near
    /// pass skips. The next distance check in Update can override it.
    /// </summary>
    public virtual void EnableBlockDetails( bool enable )
    {
        foreach( Renderer renderer in objectsRendererList )
        {
            if( renderer.enabled != enable )
            {
                if( !renderer.CompareTag(StageHandler.ENV_BASIC) )
                    renderer.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Toggles the GameObjects of LIGHT_FX renderers by quality level. At 2 every light turns on;
    /// at 1 each turns on with even odds; at any other value none are turned on. Disabling
    /// deactivates all of them regardless of quality.
    /// </summary>
    public virtual void EnableLightsFx( bool enable )
    {
        foreach( Renderer renderer in objectsRendererList )
        {
            if( renderer.CompareTag(StageHandler.LIGHT_FX) )
            {
                if( enable )
                {
                    if( LoopHandler.gameBestQuality == 2 )
                        renderer.gameObject.SetActive( enable );

                    else if( LoopHandler.gameBestQuality == 1 )
                    {
                        // The integer overload excludes the upper bound, so the roll is 0 or 1.
                        if( Random.Range(0,2) == 1 ) renderer.gameObject.SetActive( enable );
                    }
                }
                else
                    renderer.gameObject.SetActive( enable );
            }
        }
    }

    public virtual void EnablePits()
    {
        foreach( MeshRenderer modelRenderer in pitsRendererList )
        {
            Collider tempCollider = null;

            // The roll is 0 to 100 inclusive, and 0 never counts. With PIT_PROB 30, rolls 1 to 30
            // succeed, which is 30 of 101 outcomes.
            int prob01 = Random.Range( 0, 101 );
            if( prob01 > 0 && prob01 <= LevelsConfigurator.PIT_PROB )
            {
                modelRenderer.enabled = false;

                // Reference comparison picks the matching collider list. A pit model beyond the
                // third only has its renderer toggled.
                if( modelRenderer == pitsRendererList[0] )
                {
                    tempCollider = pitsColliderList01[0] as Collider;
                    tempCollider.enabled = true;

                    tempCollider = pitsColliderList01[1] as Collider;
                    tempCollider.enabled = true;
                }
                else if( modelRenderer == pitsRendererList[1] )
                {
                    tempCollider = pitsColliderList02[0] as Collider;
                    tempCollider.enabled = true;

                    tempCollider = pitsColliderList02[1] as Collider;
                    tempCollider.enabled = true;
                }
                else if( modelRenderer == pitsRendererList[2] )
                {
                    tempCollider = pitsColliderList03[0] as Collider;
                    tempCollider.enabled = true;

                    tempCollider = pitsColliderList03[1] as Collider;
                    tempCollider.enabled = true;
                }
            }
            else
            {
                modelRenderer.enabled = true;

                if( modelRenderer == pitsRendererList[0] )
                {
                    tempCollider = pitsColliderList01[0] as Collider;
                    tempCollider.enabled = false;

                    tempCollider = pitsColliderList01[1] as Collider;
                    tempCollider.enabled = false;
                }
                else if( modelRenderer == pitsRendererList[1] )
                {
                    tempCollider = pitsColliderList02[0] as Collider;
                    tempCollider.enabled = false;

                    tempCollider = pitsColliderList02[1] as Collider;
                    tempCollider.enabled = false;
                }
                else if( modelRenderer == pitsRendererList[2] )
                {
                    tempCollider = pitsColliderList03[0] as Collider;
                    tempCollider.enabled = false;

                    tempCollider = pitsColliderList03[1] as Collider;
                    tempCollider.enabled = false;
                }
            }
        }
    }


    public virtual void SetLightmapIndex( int index )
    {
        // Applies the index to every cached renderer, inactive ones included.
        foreach( Renderer renderer in objectsRendererList )
            renderer.renderer.lightmapIndex = index;
    }

    public virtual void SetLightmapIndexByName( string name, int index )
    {
        // Searches all descendant transforms, inactive included, for an exact name match. Each
        // match and its whole subtree get the index, so a name shared by several objects updates
        // all of them.
        Component[] transformList = blockTransform.GetComponentsInChildren( typeof(Transform), true );
        foreach( Transform tr in transformList )
        {
            if( tr.gameObject.name == name )
            {
                Component[] componentsList = tr.GetComponentsInChildren( typeof(Renderer), true );
                foreach( Renderer renderer in componentsList )
                    renderer.renderer.lightmapIndex = index;
            }
        }
    }

}
