/*
 * Checks that java.lang.Thread runs a Runnable, or an overridden run, on a separate thread and
 * keeps its given name.
 */
using System.Threading;
using Xunit;

public class ThreadTests
{
    private class Body : Runnable
    {
        public java.lang.Thread RanOn;
        public void run()
        {
            // Records the thread the body really ran on, for comparison with the test's own.
            RanOn = java.lang.Thread.CurrentThread;
        }
    }

    private class Worker : java.lang.Thread
    {
        public bool Ran;
        public Worker() : base("worker")
        {
        }
        public override void run()
        {
            Ran = true;
        }
    }

    [Fact]
    public void RunsTheBodyOnItsOwnThread()
    {
        Body body = new Body();
        java.lang.Thread thread = new java.lang.Thread(body, "runner");
        Assert.Equal("runner", thread.getName());
        thread.start();
        // start does not wait, so the test polls isAlive until the body has finished.
        while (thread.isAlive())
            java.lang.Thread.Sleep(5);
        Assert.True(body.RanOn != null);
        Assert.True(body.RanOn != java.lang.Thread.CurrentThread);
        // Two reads of CurrentThread on one thread compare equal by both == and Equals.
        Assert.True(java.lang.Thread.CurrentThread == java.lang.Thread.CurrentThread);
        Assert.True(java.lang.Thread.CurrentThread.Equals(java.lang.Thread.CurrentThread));

        Worker worker = new Worker();
        worker.start();
        while (worker.IsAlive())
            java.lang.Thread.Sleep(5);
        Assert.True(worker.Ran);
        Assert.Equal("worker", worker.getName());
    }
}
