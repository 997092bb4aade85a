/*
 * A Weapon whose shot spawns projectilesPerShot copies of a prefab and fans them across the spread
 * angle around the direction to the target. Each copy gets this weapon's damage and an aim point.
 * The copies take this weapon's layer, and the parent's layer becomes their target layer.
 */
using UnityEngine;

public class ProjectileWeapon : Weapon 
{
    public GameObject projectileObject;

    public int projectilesPerShot = 1;
    public float spread = 5.0f;

    public bool fireStraight = false;

    /// <summary>
    /// With several projectiles the fan starts at -spread degrees; a single projectile gets no
    /// offset.
    /// </summary>
    public float  getInitalSpread(int nomProjectiles)
    {
        float initalSpread = 0.0f;
 
        if (nomProjectiles > 1)
        {
            initalSpread = - spread;
        }

        return initalSpread;
    }
    /// <summary>
    /// Example: spread 5 with 4 projectiles gives a delta of 2.5, so the angles are -5, -2.5, 0 and
    /// 2.5; the last one stops one step short of +spread.
    /// </summary>
    public float getSpreadDelta(int nomProjectiles)
    {
        float spreadDelta = 0.0f;
    
        if (nomProjectiles > 1)
        {
            spreadDelta = spread*2.0f / nomProjectiles;
        }

        return spreadDelta;
    }

    public override void _fire(Transform target)
    {
        if (audio)
        {
            audio.Play();
        }
        float initalSpread = getInitalSpread(projectilesPerShot);
        float spreadDelta = getSpreadDelta(projectilesPerShot);



        for (int i = 0; i < projectilesPerShot; i++)
        {
            GameObject projectileGO = (GameObject)Instantiate(projectileObject, transform.position, Quaternion.identity);
            if (projectileGO)
            {
                projectileGO.layer = gameObject.layer;
                // Children get the root's layer so that every part of the prefab matches the
                // weapon's layer.
                for (int j = 0; j < projectileGO.transform.GetChildCount(); j++)
                {
                    projectileGO.transform.GetChild(j).gameObject.layer = gameObject.layer;
                }
                float spread0 = initalSpread + i * spreadDelta;


                projectileGO.SetActiveRecursively(true);

                projectileGO.transform.position = transform.position;
                projectileGO.transform.rotation = Quaternion.identity;

                Vector3 p1 = target.position;
                Vector3 dir0 = p1 - transform.position;

                if (fireStraight)
                {
                    dir0 = transform.forward;
                }

                // The aim point is 15 units out along dir0 turned by spread0 about world up. With
                // fireStraight, dir0 is this transform's forward instead of the direction to the
                // target.
                p1 = transform.position + Quaternion.AngleAxis(spread0, Vector3.up) * dir0.normalized * 15.0f;
                // SendMessage calls setDamage on every component of the projectile root that
                // defines it, including Projectile.
                projectileGO.SendMessage("setDamage", getDamage());

                Projectile projectile = projectileGO.GetComponent<Projectile>();

                if (projectile)
                {
                    // transform.parent must exist, because its layer becomes the projectile's
                    // target layer.
                    projectile.targetLayer = transform.parent.gameObject.layer;
                    projectile.fire(p1, target);
                }


            }

        }
    }

}
