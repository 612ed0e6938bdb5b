/// <summary>
/// Five values kept together. UIMovieClip stores a submesh vertex as its new number, its original
/// number (t), position (v), uv (u) and colour (c).
/// </summary>
public class SubmeshVertex<T1, T2, T3, T4, T5>
{
	public T1 index;
	public T2 t;
	public T3 v;
	public T4 u;
	public T5 c;

	public SubmeshVertex(T1 index, T2 t, T3 v, T4 u, T5 c)
	{
		this.index = index;
		this.t = t;
		this.v = v;
		this.u = u;
		this.c = c;
	}
}
