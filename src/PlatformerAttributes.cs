[System.Serializable]
public class PlatformerAttributes
{
}
