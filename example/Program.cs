// The start: plays the engine's part, builds each scene the scripts ask for and plays the game
// through once from a first launch, printing what each step shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Engine.Load builds each scene through SceneManager.build, so the hook must be set before the
// first load.
SceneManager.build = Scenes.Build;
// The stub keeps prefs in a static dictionary, so clearing it makes this run a first launch.
PlayerPrefs.DeleteAll();
Engine.Load(0);
// Run rounds seconds to whole frames of 0.02 s, so 0.1 s is five frames and 7.1 s is 355; Start
// runs on the first of them.
Engine.Run(0.1f);
var menu = Scenes.Menu;
string Label() => menu.SelectButton.transform.Find("Text").GetComponent<Text>().text;
// Index of the first active object, or -1 when none is shown.
int Shown(GameObject[] objects) => Array.FindIndex(objects, g => g.activeSelf);
void Show(string step) => Console.WriteLine(step);

Show($"Menu opens: Audio {PlayerPrefs.GetString("Audio")}, muted {menu.GetComponent<AudioSource>().mute}, car {Shown(menu.Cars)}, label \"{Label()}\"");
Scenes.Hold.Down();
Engine.Run(1.2f);
Show($"Start held: fill {Scenes.Hold.img.fillAmount}, start button shown {Scenes.Hold.gameObject.activeSelf}, loading shown {Scenes.Hold.LoadingScreen.activeSelf}");
Engine.Run(7.1f);
Show($"Loading done: car selection shown {menu.CarsSelection.activeSelf}, loading shown {Scenes.Hold.LoadingScreen.activeSelf}");

var toggle = Scenes.Sound.GetComponent<Toggle>();
// The stub Toggle raises no event when isOn changes, so AudioControl is called after each setting,
// first off and then on.
foreach (var on in new[] { false, true })
{
    toggle.isOn = on;
    Scenes.Sound.AudioControl();
    Show($"Sound toggled: Audio {PlayerPrefs.GetString("Audio")}, muted {Scenes.Sound.audio.mute}, sprite {Scenes.Sound.GetComponent<Image>().sprite.name}");
}

menu.Next();
Engine.Run(0.1f);
Show($"Next: car {Shown(menu.Cars)}, label \"{Label()}\", lock shown {menu.LockIcon.activeSelf}, Previous shown {menu.CarsSelection.transform.Find("Previous").gameObject.activeSelf}");
menu.SaveSelectedVehicleAndAds();
// The stub sets reachability from whether this machine has a network, so it is printed beside the
// result.
Show($"Locked car chosen ({Application.internetReachability}): result {Shown(menu.AdsResult)}, label \"{Label()}\"");
menu.Previous();
Engine.Run(0.1f);
Show($"Previous: car {Shown(menu.Cars)}, label \"{Label()}\", Previous shown {menu.CarsSelection.transform.Find("Previous").gameObject.activeSelf}");
menu.SaveSelectedVehicleAndAds();
Show($"Car selected: SelectedVehicle {PlayerPrefs.GetInt("SelectedVehicle")}, level selection shown {menu.LevelSelection.activeSelf}");

// The tests show that SaveSelectedLevel takes the level from the selected object's name, so the
// button named "1" is selected first.
EventSystem.current.SetSelectedGameObject(menu.LevelSelection.transform.Find("1").gameObject);
menu.SaveSelectedLevel();
Engine.Run(0.1f);
Show($"Level {PlayerPrefs.GetString("Level")} clicked: loading shown {menu.LoadingScreen.activeSelf}, tip \"{menu.LoadingScreen.transform.Find("Tips").GetComponent<Text>().text}\"");
Engine.Run(6f);
// Scene 1 was built at the end of a frame, which replaced Scenes.Game, so the field is read only
// after the wait.
var game = Scenes.Game;
Engine.Run(0.1f);
Show($"Scene {SceneManager.loads.Last()} opens: ground {game.Ground.GetComponent<Renderer>().material.mainTexture.name}, muted {game.GetComponent<AudioSource>().mute}");

// The fourth child of UI is PausePanel, in Scenes' build order.
var pausePanel = GameObject.FindGameObjectWithTag("UI").transform.GetChild(3).gameObject;
game.Pause();
// FindGameObjectWithTag skips inactive objects, so null means the controls are hidden.
Show($"Paused: panel shown {pausePanel.activeSelf}, controls shown {GameObject.FindGameObjectWithTag("Player") != null}, timeScale {Time.timeScale}");
game.Resume();
Show($"Resumed: panel shown {pausePanel.activeSelf}, controls shown {GameObject.FindGameObjectWithTag("Player") != null}, timeScale {Time.timeScale}");
game.Help();
Show($"Help: shown {game.HelpGameObjects[0].activeSelf}");
Engine.Run(3.1f);
Show($"Help after 3 s: shown {game.HelpGameObjects[0].activeSelf}");

var car = GameObject.FindGameObjectWithTag("car");
var hits = car.GetComponent<hitsController>();
var barrier = game.transform.parent.Find("Barrier").gameObject;
// As the tests expect, the ground and the parking spot cost no hit and each barrier costs one, so
// three barriers take the count from 3 to 0 and fail the level.
foreach (var obstacle in new[] { game.Ground, GameObject.FindGameObjectWithTag("Destination"), barrier, barrier, barrier })
{
    car.SendMessage("OnCollisionEnter", new Collision(obstacle));
    Show($"Car hits {obstacle.name}: hits left {hits.hits.text}, fail panel {hits.panelfail.activeSelf}, frozen {car.GetComponent<Rigidbody>().isKinematic}");
}

var enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
var bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
bullet.Damage = 20;
// With Damage 20 and head shots tripled, health goes from 100 to 80, then to 20, then below zero,
// at which point Status1 destroys the enemy.
foreach (var part in new[] { "Body", "Head", "Head" })
{
    enemy.transform.Find(part).GetComponent<AS_BulletHiter>().OnHit(new RaycastHit(), bullet);
    Engine.Run(0.02f);
    Show($"Bullet hits the {part}: health {enemy.GetComponent<Status1>().Health}, {Scenes.Counter.enemy.text}, {Scenes.Counter.heli.text}");
}

var rocket = new GameObject("Rocket") { tag = "rocketBullet" };
var tank = Scenes.Tank.gameObject;
tank.SendMessage("OnCollisionEnter", new Collision(rocket));
Show($"Rocket hits the tank: explosion {Scenes.Tank.explosion.activeSelf}, tank there {(bool)tank}");
// The tests expect the tank to go about a second after the rocket, so 1.1 s is enough.
Engine.Run(1.1f);
Show($"A second later: tank there {(bool)tank}");

// Level 1 is the one being played, so Skip is expected to unlock level 2, whose button is
// Levels[0].
game.Skip();
Show($"Skip: Level2 {PlayerPrefs.GetString("Level2")}, level 2 open {game.Levels[0].activeSelf}");
game.Restart();
Engine.Run(0.2f);
Show($"Restart: scene {SceneManager.loads.Last()} again, a new scene {Scenes.Game != game}");
Scenes.Game.MainMenu();
Engine.Run(0.1f);
// Scene 0 was rebuilt, so the old menu reference is replaced.
menu = Scenes.Menu;
Show($"Main menu: scene {SceneManager.loads.Last()}, start button shown {Scenes.Hold.gameObject.activeSelf}, loading shown {Scenes.Hold.LoadingScreen.activeSelf}");
menu.RateUs();
menu.More();
menu.Exit();
