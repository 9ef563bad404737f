/// <summary>
/// A cell of the map: x and y on the layer, z the layer. Compared by value; MoveTo changes it in
/// place.
/// </summary>
public class IVector
{
	public int x, y, z;

	public IVector(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
	public void MoveTo(int dx, int dy, int dz)
	{
		x += dx;
		y += dy;
		z += dz;
	}
	public static bool operator ==(IVector a, IVector b)
	{
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
		{
			return ReferenceEquals(a, b);
		}
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}
	public static bool operator !=(IVector a, IVector b)
	{
		return !(a == b);
	}
	public override bool Equals(object obj)
	{
		return this == obj as IVector;
	}
	public override int GetHashCode()
	{
		return (x * 31 + y) * 31 + z;
	}
}
