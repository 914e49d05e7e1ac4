using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Groupwork_window_ratio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Groupwork_window_ratio.Tests
{
    /// <summary>
    /// Runs the real Game1, created as Program creates it, one frame at a time, in a folder of its
    /// own so that Highscore.txt starts empty. Keys go in through MonoGame's keyboard state and
    /// Game1's private state is read and set by reflection.
    /// </summary>
    sealed class GameDriver : IDisposable
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public readonly Game1 Game;

        public GameDriver(string folder = null)
        {
            Directory.SetCurrentDirectory(folder ?? Directory.CreateTempSubdirectory().FullName);
            Press();
            Game = new Game1();
            // One Update for each frame, so that a held key moves the player once a frame.
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
        }

        public static void Press(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new List<Keys>(keys) });
        }

        public void Frames(int count, params Keys[] keys)
        {
            Press(keys);
            for (int n = 0; n < count; n++) Game.RunOneFrame();
            Press();
        }

        /// <summary>Steps frames until the condition holds, for the timers that count game seconds.</summary>
        public void FramesUntil(Func<bool> condition, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end) Game.RunOneFrame();
            Assert.True(condition(), "condition not met within " + seconds + " s");
        }

        /// <summary>Goes from the main menu through the controls screen into the battle.</summary>
        public void StartBattle()
        {
            Frames(1, Keys.Enter);
            Frames(1, Keys.Space);
        }

        /// <summary>Breaks the line with a grunt, answering the name prompt on the console.</summary>
        public void LoseWithName(int totalKills, string name)
        {
            Set("player", "totalkills", totalKills);
            Set("Grunt", 0, "position", new Vector3(360, 100, 0));
            Console.SetIn(new StringReader(name + "\n"));
            Frames(1);
            Assert.True((bool)this["gameOver"]);
        }

        /// <summary>The colour at (x, y) of the screen that Game1.Draw paints, drawn into a render target.</summary>
        public Color Pixel(int x, int y)
        {
            GraphicsDevice device = Game.GraphicsDevice;
            using (var target = new RenderTarget2D(device, 720, 1000))
            {
                device.SetRenderTarget(target);
                typeof(Game).GetMethod("Draw", Private).Invoke(Game, new object[] { new GameTime() });
                device.SetRenderTarget(null);
                Color[] pixel = new Color[1];
                target.GetData(0, new Rectangle(x, y, 1, 1), pixel, 0, 1);
                return pixel[0];
            }
        }

        public object this[string field]
        {
            get { return typeof(Game1).GetField(field, Private).GetValue(Game); }
            set { typeof(Game1).GetField(field, Private).SetValue(Game, value); }
        }

        /// <summary>A member of a struct field, such as Get("player", "health").</summary>
        public T Get<T>(string field, string member)
        {
            object value = this[field];
            return (T)value.GetType().GetField(member, Private).GetValue(value);
        }

        public void Set(string field, string member, object memberValue)
        {
            object value = this[field];
            value.GetType().GetField(member, Private).SetValue(value, memberValue);
            this[field] = value;
        }

        /// <summary>A member of one element of an array of structs, such as Get("Grunt", 0, "visible").</summary>
        public T Get<T>(string field, int index, string member)
        {
            object value = ((Array)this[field]).GetValue(index);
            return (T)value.GetType().GetField(member, Private).GetValue(value);
        }

        public void Set(string field, int index, string member, object memberValue)
        {
            Array array = (Array)this[field];
            object value = array.GetValue(index);
            value.GetType().GetField(member, Private).SetValue(value, memberValue);
            array.SetValue(value, index);
        }

        public void Dispose()
        {
            Press();
            Game.Dispose();
            // MonoGame leaves a disposed game's GL context for the next Run loop to delete, when its
            // window is gone, and that crashes a later game that runs: the process ends them instead.
            ((IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic)
                .GetValue(null)).Clear();
        }
    }
}
