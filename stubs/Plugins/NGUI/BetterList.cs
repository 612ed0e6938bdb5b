// Stand-in for the NGUI UI plug-in (BetterList<T>): the plug-in can't be had here; a plain growable list with NGUI's buffer/size view.
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	void Grow()
	{
		T[] b = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
		if (buffer != null && size > 0) Array.Copy(buffer, b, size);
		buffer = b;
	}

	public void Clear() { size = 0; }
	public void Release() { size = 0; buffer = null; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		if (index < 0 || index >= size) { Add(item); return; }
		Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item;
		++size;
	}

	public bool Contains(T item) { return IndexOf(item) >= 0; }

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		EqualityComparer<T> eq = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i) if (eq.Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		if (index < size) Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T Pop()
	{
		if (buffer == null || size == 0) return default(T);
		T val = buffer[--size];
		buffer[size] = default(T);
		return val;
	}

	public T[] ToArray()
	{
		T[] r = new T[size];
		if (size > 0) Array.Copy(buffer, r, size);
		return r;
	}

	public delegate int CompareFunc(T left, T right);

	public void Sort(CompareFunc comparer)
	{
		if (size < 2) return;
		// stable insertion sort, as the list is short and order of equal items must hold
		for (int i = 1; i < size; ++i)
		{
			T v = buffer[i];
			int j = i - 1;
			while (j >= 0 && comparer(buffer[j], v) > 0) { buffer[j + 1] = buffer[j]; --j; }
			buffer[j + 1] = v;
		}
	}
}
