/*
 * Runs ten rounds; each round starts five tasks that add 10 ten thousand times to a new plane's
 * altitude, then adds their results into it and prints 500000.
 */
using System;
using System.Threading.Tasks;

namespace Trouble
{
    class Program
    {
        static void Main(string[] args)
        {
            for (int i = 0; i <= 9; i++)
            {
                TestMethod();
            }
        }

        private static void TestMethod()
        {
            var plane = new Plane();
            var tasks = new Task<int>[5];
            for (int i = 0; i < tasks.Length; i++)
            {
                // Altitude is read once here and passed as the boxed state, 0, so each task
                // returns 100000 without touching the plane.
                tasks[i] = new Task<int>(state =>
                {
                    var j = (int) state;
                    for (int counter = 0; counter < 10000; counter++)
                        j = j + 10;
                    return j;
                }, plane.Altitude);
            }

            foreach (var task in tasks)
            {
                task.Start();
            }

            Task.WaitAll(tasks);

            foreach (var task in tasks)
            {
                // Results are summed only after WaitAll, so 5 × 100000 gives 500000.
                plane.Altitude += task.Result;
            }

            Console.WriteLine(plane.Altitude);
        }
    }

    class Plane
    {
        public int Altitude { get; set; }
    }
}
