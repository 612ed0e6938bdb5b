using System.Collections.Generic;

/// <summary>
/// A queue ordered by a priority number: Dequeue takes the smallest number, and among equal
/// numbers the one queued first. Enqueue numbers its items upward (plain FIFO), Enqueue_LIFO
/// downward, so a LIFO item comes out before everything already queued.
/// </summary>
public class ComplexedQueue<T>
{
	private struct Entry
	{
		public int	priority;
		public long	order;
		public T	item;
	}

	private List<Entry>	m_list		= new List<Entry>();
	private int			m_fifo		= 0;
	private int			m_lifo		= -1;
	private long		m_order		= 0;

	public int Count
	{
		get { return m_list.Count; }
	}

	/// <summary>
	/// Queues at the back; returns the number given.
	/// </summary>
	public int Enqueue( T i_item )
	{
		int l_priority = m_fifo++;
		EnqueueWithPriority( i_item, l_priority );
		return l_priority;
	}

	/// <summary>
	/// Queues at the front; returns the number given.
	/// </summary>
	public int Enqueue_LIFO( T i_item )
	{
		int l_priority = m_lifo--;
		EnqueueWithPriority( i_item, l_priority );
		return l_priority;
	}

	public void EnqueueWithPriority( T i_item, int i_priority )
	{
		Entry l_entry;
		l_entry.priority	= i_priority;
		l_entry.order		= m_order++;
		l_entry.item		= i_item;

		// After the last entry whose number is not greater, so equal numbers stay in order.
		int l_index = m_list.Count;
		while( l_index > 0 && m_list[l_index - 1].priority > i_priority )
		{
			l_index--;
		}
		m_list.Insert( l_index, l_entry );
	}

	/// <summary>
	/// Throws when empty, as Queue&lt;T&gt; does.
	/// </summary>
	public T Dequeue()
	{
		if( m_list.Count == 0 )
		{
			throw new System.InvalidOperationException( "ComplexedQueue is empty" );
		}
		T l_item = m_list[0].item;
		m_list.RemoveAt( 0 );
		return l_item;
	}

	public bool Contains( T i_item )
	{
		EqualityComparer<T> l_cmp = EqualityComparer<T>.Default;
		foreach( Entry l_entry in m_list )
		{
			if( l_cmp.Equals( l_entry.item, i_item ) )
			{
				return true;
			}
		}
		return false;
	}

	public void Clear()
	{
		m_list.Clear();
		m_fifo	= 0;
		m_lifo	= -1;
	}
}
