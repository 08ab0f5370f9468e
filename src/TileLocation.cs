/// <summary>
/// A tile's index on the 200-unit grid; y is the world z axis. Compared by value.
/// </summary>
public class TileLocation {
	public int x;
	public int y;
	
	public TileLocation(int x, int y){
		this.x = x;
		this.y = y;
	}
	
	public override bool Equals(object obj){
		TileLocation other = obj as TileLocation;
		return !ReferenceEquals(other, null) && other.x == x && other.y == y;
	}
	
	public override int GetHashCode(){
		return (x * 397) ^ y;
	}
	
	public static bool operator ==(TileLocation a, TileLocation b){
		if(ReferenceEquals(a, b)){
			return true;
		}
		if(ReferenceEquals(a, null) || ReferenceEquals(b, null)){
			return false;
		}
		return a.x == b.x && a.y == b.y;
	}
	
	public static bool operator !=(TileLocation a, TileLocation b){
		return !(a == b);
	}
}
