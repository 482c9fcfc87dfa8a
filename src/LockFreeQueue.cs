/*
 * Stores items in a fixed-size array used as a ring: head and tail only grow (until Clear), and
 * each modulo capacity picks a slot. Enqueue locks, sleeps 1 ms at a time while full, writes, then
 * advances tail; Dequeue reads at head and advances it, or returns default(T) when empty.
 */
using System.Threading;

public class LockFreeQueue<T>
{
    public int head;
    public int tail;
    public T[] items;

    private int capacity;

    private readonly object enqueueLock = new object();

    public int Count
    {
        get
        {
            return tail - head;
        }
    }

    public LockFreeQueue() : this(64)
    {
    }

    public LockFreeQueue(int count)
    {
        items = new T[count];
        tail = head = 0;
        capacity = count;
    }

    public bool IsEmpty()
    {
        return head == Volatile.Read(ref tail);
    }

    public void Clear()
    {
        head = tail = 0;
    }

    private bool IsFull()
    {
        return tail - Volatile.Read(ref head) >= capacity;
    }

    public void Enqueue(T item)
    {
        lock (enqueueLock)
        {
            while (IsFull())
            {
                Thread.Sleep(1);
            }
            // With capacity 64, tail 70 writes slot 6.
            int index = tail % capacity;
            items[index] = item;
            Volatile.Write(ref tail, tail + 1);
        }
    }

    public T Dequeue()
    {
        if (IsEmpty()) return default(T);

        int index = head % capacity;
        T item = items[index];
        Volatile.Write(ref head, head + 1);
        return item;
    }
}
