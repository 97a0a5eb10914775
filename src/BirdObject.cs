/*
 * Holds bird stats set per bird type in the constructor; waitToEscape is a table of wait values,
 * with five entries for Bird1 and six for other types.
 */
using UnityEngine;

public class BirdObject : ItemObject
{

    public float[] waitToEscape;
    public float consommationSpeed;

    public BirdObject() { }

    public BirdObject(BirdType birdType)
    {
        // The type is always stored as Bird1, whatever birdType was passed; only the stats below
        // follow birdType.
        this.type = (int)BirdType.Bird1;
        switch (birdType)
        {
            case (BirdType.Bird1):
                this.consommationSpeed = 30;
                this.waitToEscape = new float[] { 0, 2, 3, 4, 5 };
                this.price = 100;
                this.value = 150;
                this.spaceTransport = 10f;
                this.spaceWarehouse = 16f;
                break;
            default:
                this.waitToEscape = new float[] { 30, 15, 10, 5, 2, 1};
                this.price = 100;
                this.value = 50;
                this.spaceTransport = 4f;
                this.spaceWarehouse = 4f;
                break;
        }
    }    
}
