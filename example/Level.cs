/*
 * Creates every object of level 0 and wires the game's components to each other: a static ground,
 * a bullet and an enemy held outside the scene as templates, a player with sprites, two guns and a
 * kick box, a spawner, and two health bars. Make underlies the other helpers, and each helper
 * returns what it built so that calls can chain. Build's order matters: the barrels can be looked
 * up only after Weapon has made them.
 */
using UnityEngine;

// Level 0 as the scripts imply it, built in code where Unity would load a scene; sprites are blank placeholders.
public static class Level
{
    public static void Build()
    {
        // The ground has no Rigidbody2D, so it is the static solid that bodies land on; its top is
        // at y 0, and a 1-unit box landing on it is placed at -0.5 + (1 + 1) / 2 = 0.5, which is
        // where the player starts.
        Make("Ground", null, 0, -0.5f).AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        GameObject bullet = Body("Bullet", 0, 0, "bullet");
        // With no gravity the bullet keeps the speed it is given and flies level.
        bullet.GetComponent<Rigidbody2D>().gravityScale = 0;
        Trigger(bullet, 0.5f, 0.2f);
        Engine.KeepOut(bullet);

        GameObject player = Body("Player", 0, 0.5f, "sprite");
        player.tag = "Player";
        Movement movement = player.AddComponent<Movement>();
        movement.chara = player;
        movement.sprite = player.GetComponent<SpriteRenderer>().sprite;
        movement.lookright = Art("lookright");
        movement.kickright = Art("kickright");
        movement.spritewpn = Art("spritewpn");
        movement.Health = movement.maxHP = 100;
        movement.bullet = bullet;
        WeaponChange weapons = player.AddComponent<WeaponChange>();
        weapons.holdsprite = Art("holdsprite");
        weapons.HoldAK = Art("HoldAK");
        weapons.UZI = Weapon(player, "UZI");
        weapons.AK = Weapon(player, "AK");
        movement.barrel = weapons.UZI.transform.Find("Barrel").gameObject;
        movement.barrelAK = weapons.AK.transform.Find("Barrel").gameObject;
        Trigger(Make("Kick", player.transform, 0.7f, 0), 0.6f, 0.6f).AddComponent<Kicktrigger>();

        GameObject enemy = Body("Enemy", 0, 0, "s1");
        enemy.tag = "Enemy";
        AI ai = enemy.AddComponent<AI>();
        ai.desp = enemy.transform;
        ai.s1 = enemy.GetComponent<SpriteRenderer>().sprite;
        ai.s2 = Art("s2");
        ai.turn = 1;
        ai.hp = ai.maxhp = 100;
        ai.speed = 2;
        GameObject catcher = Trigger(Make("Catcher", enemy.transform, 0, 0), 1.2f, 1.2f);
        catcher.AddComponent<CatchBullet>();
        catcher.AddComponent<Dmg>().dmg = 10;
        Bar(Make("Canvas", enemy.transform, 0, 0.8f).transform).AddComponent<ShowEnemyHP>();
        // Kept out only after its Catcher and Canvas children exist, so the whole tree leaves the
        // scene and each clone copies those children too.
        Engine.KeepOut(enemy);

        // The spawner stands at (8, 0.5) and holds the template enemy's Rigidbody2D.
        Spawn spawn = Make("Spawner", null, 8, 0.5f).AddComponent<Spawn>();
        spawn.enemy = enemy.GetComponent<Rigidbody2D>();
        spawn.dropspeed = 5;

        Bar(null).AddComponent<ShowHP>().player = player;
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject Body(string name, float x, float y, string sprite)
    {
        GameObject body = Make(name, null, x, y);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        body.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        return body;
    }

    static GameObject Trigger(GameObject owner, float width, float height)
    {
        // Reuses the collider that Body already added, so a body ends up with one box, and that
        // box is a trigger.
        BoxCollider2D box = owner.GetComponent<BoxCollider2D>() ?? owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return owner;
    }

    // A hidden weapon held in front, with its barrel and its hidden muzzle flash.
    static GameObject Weapon(GameObject player, string name)
    {
        GameObject weapon = Make(name, player.transform, 0.4f, 0.1f);
        weapon.AddComponent<SpriteRenderer>().enabled = false;
        Make("Barrel", weapon.transform, 0.5f, 0);
        GameObject fire = Make("Fire", weapon.transform, 0.6f, 0);
        fire.AddComponent<SpriteRenderer>().enabled = false;
        fire.AddComponent<Hide>();
        return weapon;
    }

    static GameObject Bar(Transform parent)
    {
        var bar = new GameObject("Bar");
        // The RectTransform replaces the Transform and goes to the scene root, so it must be added
        // before the parent is set.
        bar.AddComponent<RectTransform>();
        bar.transform.parent = parent;
        return bar;
    }
}
