using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Each line of standard input is one frame of 0.02 s with the keys on it held ("mouse" for the left
// button); a trailing *N plays that line for N frames. After each line, one line of what is seen.
Application.levels.Add(Level.Build);
// Only queues level 0; it is built as the first frame starts.
Application.LoadLevel(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    List<string> keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    // A last token *N plays the line N times, so "d *5" holds d for 5 frames; anything but a
    // number after * throws.
    int frames = keys.Count > 0 && keys[^1].StartsWith("*") ? int.Parse(keys[^1].Substring(1)) : 1;
    // Every token starting with * is left out of the held keys, last or not.
    Input.held = new HashSet<string>(keys.Where(k => !k.StartsWith("*")));
    for (int i = 0; i < frames; i++)
    {
        Engine.Play(0.02f);
    }
    Console.WriteLine(Describe());
}

static string Describe()
{
    List<GameObject> scene = Engine.Objects();
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    string Shown(string part) => string.Join(",", new[] { "UZI", "AK" }.Where(w => (part == null ? player.transform.Find(w) : player.transform.Find(w).Find(part)).GetComponent<SpriteRenderer>().enabled));
    string text = $"t={Time.time:0.00} x={player.transform.position.x:0.00} y={player.transform.position.y:0.00} "
        + $"facing={(player.transform.right.x > 0 ? "right" : "left")} Health={player.GetComponent<Movement>().Health} bar={scene.First(o => o.GetComponent<ShowHP>() != null).transform.localScale.x:0.00} "
        + $"sprite={player.GetComponent<SpriteRenderer>().sprite} weapon={player.GetComponent<WeaponChange>().lastwpn} shown={Shown(null)} flash={Shown("Fire")} "
        + $"bullets={scene.Count(o => o.tag == "UZI" || o.tag == "AK")}";
    foreach (GameObject enemy in scene.Where(o => o.tag == "Enemy"))
    {
        text += $" | enemy x={enemy.transform.position.x:0.00} hp={enemy.GetComponent<AI>().hp} bar={enemy.GetComponentInChildren<ShowEnemyHP>().transform.localScale.x:0.00} sprite={enemy.GetComponent<SpriteRenderer>().sprite}";
    }
    return text;
}
