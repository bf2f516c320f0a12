/*
 * Loads the folder's .jpg files twice, first in a plain loop and then with Parallel.For, filling
 * an index-keyed Wallpaper map each time and printing each pass's elapsed milliseconds for
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.Drawing;
using System.Diagnostics;

namespace Fundamentals
{
    class Program
    {
        static void Main(string[] args)
        {
            // A first argument overrides the default folder.
            String path = args.Length > 0 ? args[0] : @"D:\vs 2010\images\";
            string[] files = Directory.GetFiles(path, "*.jpg");

            Dictionary<int, Wallpaper> walls = new Dictionary<int, Wallpaper>();
            Dictionary<int, Wallpaper> parallelWalls = new Dictionary<int, Wallpaper>();
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            for (int i = 0; i < files.Length; i++)
            {
                // Scales each image to 240 by 120 and makes Bisque pixels transparent.
                Bitmap bmp = new Bitmap(Image.FromFile(files[i]),240,120);
                bmp.MakeTransparent(Color.Bisque);
                Wallpaper wp = new Wallpaper() { Name = Path.GetFileName(files[i]), Image = bmp };
                walls.Add(i, wp);
            }
            stopwatch.Stop();
            Console.WriteLine("İşlem süresi {0}", stopwatch.ElapsedMilliseconds);

            Stopwatch parallelStopwatch = new Stopwatch();
            parallelStopwatch.Start();
            Parallel.For(0, files.Length, i =>
            {
                Bitmap bmp = new Bitmap(Image.FromFile(files[i]),240,120);
                bmp.MakeTransparent(Color.Bisque);
                Wallpaper wp = new Wallpaper() { Name = Path.GetFileName(files[i]), Image = bmp };
                // Dictionary is not thread-safe, so only the add is locked, which leaves image
                // decoding parallel; keys are file indexes, as in the sequential pass.
                lock (parallelWalls)
                {
                    parallelWalls.Add(i, wp);
                }
            });
            parallelStopwatch.Stop();
            Console.WriteLine("İşlem süresi (Paralel) {0}", parallelStopwatch.ElapsedMilliseconds);

        }
    }
}
