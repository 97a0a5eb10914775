/*
 * Sets dog stats by dog type on top of the animal fields; only Dog1 sets price, value and
 * transport space, and other types keep zero defaults.
 */
using UnityEngine;

public class DogObject : AnimalObject {

    public DogObject() { }

    public DogObject(DogType dogType)
    {
        this.type = (int)dogType;
        switch (dogType)
        {
            case (DogType.Dog1):
                this.price = 3000;
                this.value = 1500;
                this.spaceTransport = 4f;
                break;
        }
    }
}
