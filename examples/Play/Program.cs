// The start: loads the logo level, then turns typed lines into frames, taps, touches, keys and
// button presses. See the README for the commands.
using System;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// Registering comes before the load. The zero-second frame runs Engine's end-of-frame
			// step, which builds a pending level, so the logo objects exist before the first
			// command while Time.time stays 0.
			Levels.Register();
			Application.LoadLevel("logo");
			Engine.Frame(0);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				// Repeated spaces give no empty words, and a blank line runs no command.
				var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length > 0)
				{
					Command(w);
				}
			}
		}

		/// <summary>
		/// Parsing uses the invariant culture, so "0.5" reads the same under any locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

		static void Command(string[] w)
		{
			switch (w[0])
			{
			case "wait":
				// Run plays round(S × 30) frames of 1/30 s each: "wait 1.5" gives 45 frames and
				// "wait 0.01" gives none.
				Engine.Run(F(w[1]));
				break;
			case "press":
				var go = GameObject.Find(w[1]);
				if (go)
				{
					go.SendMessage(w.Length > 2 ? w[2] : "OnClick");
				}
				else
				{
					Console.WriteLine("no active object " + w[1]);
				}
				Engine.Frame(1f / 30);
				break;
			case "tap":
				// The button is down for one frame and up in the next.
				Input.mouseButton = true;
				Engine.Frame(1f / 30);
				Input.mouseButton = false;
				Engine.Frame(1f / 30);
				break;
			case "drag":
				Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), F(w[5]));
				break;
			case "key":
				// The name is upper-cased, so "key w 1" holds KeyCode.W for 30 frames. An unknown
				// name or a missing argument throws, and nothing here catches it.
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1].ToUpper());
				Input.keys.Add(key);
				Engine.Run(F(w[2]));
				Input.keys.Remove(key);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: wait S, press NAME [METHOD], tap, drag X1 Y1 X2 Y2 S, key K S, show");
				break;
			}
		}

		static void Touch(Vector2 at, TouchPhase phase)
		{
			Input.touches = new[] { new UnityEngine.Touch { position = at, phase = phase } };
			Engine.Frame(1f / 30);
		}

		public static void Drag(Vector2 from, Vector2 to, float seconds)
		{
			Touch(from, TouchPhase.Began);
			Touch(to, TouchPhase.Moved);
			// A drag takes round(S × 30) + 3 frames. For example, "drag 0 0 100 0 0.5" gives
			// Began, one Moved jump straight to the end point, 15 Stationary frames and Ended.
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
			{
				Touch(to, TouchPhase.Stationary);
			}
			Touch(to, TouchPhase.Ended);
			// Touches are cleared without running a frame, so the next frame sees none.
			Input.touches = new UnityEngine.Touch[0];
		}

		static void Show()
		{
			Console.WriteLine("level " + Engine.Level);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
			{
				Console.WriteLine("label " + label.name + ": " + label.text);
			}
			foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
			{
				Console.WriteLine("sprite " + sprite.name + ": " + sprite.spriteName);
			}
			foreach (UITexture texture in UnityEngine.Object.FindObjectsOfType(typeof(UITexture)))
			{
				Console.WriteLine("texture " + texture.name + ": " + texture.mainTexture);
			}
			var player = GameObject.Find("MainCamera");
			if (player)
			{
				Console.WriteLine("player at " + player.transform.position);
				var angles = player.GetComponentInChildren<Camera>().transform.localEulerAngles;
				Console.WriteLine("camera turn " + angles.y.ToString("F1") + " tilt " + angles.x.ToString("F1"));
			}
			foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
			{
				if (audio.isPlaying)
				{
					Console.WriteLine("sound " + audio.name);
				}
			}
			foreach (ParticleEmitter emitter in UnityEngine.Object.FindObjectsOfType(typeof(ParticleEmitter)))
			{
				// An emitter whose maxEmission is zero is reported as stopped.
				Console.WriteLine("effect " + emitter.name + " at " + emitter.transform.position + (emitter.maxEmission == 0 ? " stopped" : ""));
			}
		}
	}
}
