/// <summary>Gym logos. The art is not part of this build: a logo is its index alone.</summary>
public class LogoData
{
	public int Index;
}

public class LogosManager
{
	public static LogoData GetLogoFromIndex(int index)
	{
		return new LogoData() { Index = index };
	}
}
