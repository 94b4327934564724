// The game's start: Unity's part, the scene that the scripts expect, run frame by frame until the game quits.
using System;
using UnityEngine;

// Every scene object registers itself in Engine.objects when built, so this serial holder and
// everything below is part of the first frame.
new GameObject("serial").AddComponent<getSerialGroup>().deviceSerial = new[] { "1WMHH815K10542", "1WMHH822C20311" };
// Prefab takes the bullet out of the scene list, so its bala script gets no Start or Update, and
// registers it under "bala" for Resources.Load, the string each gun gets as balaString.
Engine.Prefab(new GameObject("bala"), "bala").AddComponent<bala>();
var impact = Engine.Prefab(new GameObject("impacto"));
var shot = new AudioClip { name = "disparo" };
foreach (var x in new[] { 0.3f, -0.3f })
{
    var gun = new GameObject("pistola");
    gun.transform.position = new Vector3(x, 1, 0);
    // Positive x gets the right-hand script and negative x the left; the assignments below bind at
    // run time to whichever type was created.
    dynamic script = x > 0 ? gun.AddComponent<dispara>() : gun.AddComponent<disparaLeft>();
    script.balaString = "bala";
    script.balaPosicion = new GameObject("boca").transform;
    script.balaPosicion.position = new Vector3(x, 1, 0.2f);
    script.disparo = shot;
    script.impactoArma = impact;
    var enemy = new GameObject("enemigo") { tag = "enemigo" };
    enemy.transform.position = new Vector3(x, 1, 20);
    enemy.AddComponent<Collider>();
}
var barrier = new GameObject("barrera");
barrier.AddComponent<Collider>().isTrigger = true;
barrier.AddComponent<barrera>();
var spawns = new GameObject("gestorSpawns").AddComponent<gestorSpawns>();
spawns.setaborra1 = new GameObject("setaborra1");
spawns.ojoborra1 = new GameObject("ojoborra1");
(spawns.setamuestra1 = new GameObject("setamuestra1")).SetActive(false);
(spawns.ojomuestra1 = new GameObject("ojomuestra1")).SetActive(false);

// Starts at 1 because the call that returns false has also run a frame: a quit in the first frame
// leaves frames at 1.
int frames = 1;
while (Engine.Frame(1 / 72f)) frames++;
Console.WriteLine($"The device lock found no listed serial: the game quit after {frames} frame(s).");
