/// <summary>
/// Empty public class with only a parameterless constructor.
/// </summary>
public class resfinder
{
    public resfinder()
    {
    }
}
