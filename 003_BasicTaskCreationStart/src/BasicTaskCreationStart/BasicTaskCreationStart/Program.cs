/*
 * Creates seven unstarted tasks, starts each one, waits for all of them, then prints each task's
 * final status; each task spins a loop sized by its number and reports the managed thread that ran
 * it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tasking
{
    class Program
    {
        static void Main(string[] args)
        {
            Task[] tasks = new Task[] {
                                          new Task(()=>DoSomeWork(18)),
                                          new Task(()=>DoSomeWork(9)),
                                          new Task(()=>DoSomeWork(4)),
                                          new Task(()=>DoSomeWork(12)),
                                          new Task(()=>DoSomeWork(15)),
                                          new Task(()=>DoSomeWork(21)),
                                          new Task(()=>DoSomeWork(3))
                                      };
            // new Task only creates a task; without Start each would stay Created and WaitAll
            // would block forever.
            foreach (Task task in tasks)
            {
                task.Start();
            }
            Task.WaitAll(tasks);
            foreach (Task task in tasks)
            {
                Console.WriteLine(task.Status);
            }
        }

        static void DoSomeWork(Object number)
        {
            // The bound grows with the number, e.g. 3 gives 105,000,000 passes; the i++ and i--
            // cancel out, so i advances one per pass.
            for(int x = ((int)number)*35000000,i=0;i<x;i++)
            {
                i++;
                i--;
                i = i;
            }
            Console.WriteLine("Managed TID : {0} Number : {1}", 
                Thread.CurrentThread.ManagedThreadId,number); 

        }
    }
}
