using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // A fresh start of the game from the host, with its save folder in a temporary directory.
    public sealed class Play : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Log = new StringWriter();

        public Play(int seed = 1)
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
            Start(seed);
        }

        public void Start(int seed = 1)
        {
            Host.Program.Start();
            Stage.Output = Log;
            UnityEngine.Random.InitState(seed);
        }

        // Into the run from the menu, on a save that has left the tutorial unless newGame.
        // worn: armour ids put in the save before the game starts again.
        public static Play Run(bool newGame = false, params int[] worn)
        {
            var play = new Play();
            foreach (var id in worn) SaveManager.Instance.Save_Equip_Aromr_data.Add(SaveManager.Instance.ID_to_Aromr(id));
            if (worn.Length > 0) play.Restart();
            SaveManager.Instance.game_data.Is_NewGame = newGame;
            play.Do("tap load_btn", "tap start_btn");
            return play;
        }

        public static GameObject Spawn(string path, Vector3 position)
        {
            var go = SigleManger<PoolManager>.instatnce.spwnObj(path);
            go.transform.position = position;
            return go;
        }

        public void Restart()
        {
            Application.Quit();
            Start();
        }

        public void Do(params string[] lines)
        {
            foreach (var line in lines) Host.Program.Command(line);
        }

        public void Dispose()
        {
            Stage.Output = Console.Out;
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }
    }
}
