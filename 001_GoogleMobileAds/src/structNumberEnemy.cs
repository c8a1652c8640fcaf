/// <summary>
/// How many of each enemy kind a level spawns, in MySpawner's order; counts not given are 0.
/// </summary>
public struct structNumberEnemy
{
    public int numSpider1;
    public int numSpider2;
    public int numSpider3;
    public int numDino1;
    public int numDino2;
    public int numDino3;
    public int numDino4;
    public int numDino5;

    public structNumberEnemy(int spider1, int spider2, int spider3, int dino1, int dino2, int dino3 = 0, int dino4 = 0)
    {
        numSpider1 = spider1;
        numSpider2 = spider2;
        numSpider3 = spider3;
        numDino1 = dino1;
        numDino2 = dino2;
        numDino3 = dino3;
        numDino4 = dino4;
        numDino5 = 0;
    }
}
