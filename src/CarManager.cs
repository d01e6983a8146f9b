/*
 * Builds one Car per entry of the given array and tracks which car is current. The constructor
 * sets the static Instance and then calls Init. GetNextCar and GetPreCar step through the list and
 * wrap around at either end.
 */
using System.Collections.Generic;
using LtInspector;
using UnityEngine;

public class CarManager 
{
    public static CarManager Instance;
    public Car currentCar;
    public List<Car> cars = new List<Car>();

    public Color currentColor;

    public CarManager(PlayShare[] pss)
    {
        Instance=this;
        Init(pss);
    }

    /// <summary>
    /// Wraps past the end. With 3 cars and the current car at index 2, the next car is index 0. If
    /// there is no current car yet, it picks index 0 and does not advance.
    /// </summary>
    public Car GetNextCar()
    {
        if (currentCar == null)
        {
            currentCar = cars[0];
            return cars[0];
        }

        int nextIndex = cars.IndexOf(currentCar);
        nextIndex++;
        if (nextIndex > cars.Count - 1)
        {
            nextIndex = 0;
        }
        currentCar = cars[nextIndex];
        return currentCar;
    }
    public Car GetPreCar()
    {
        if (currentCar == null)
        {
            currentCar = cars[0];
            return cars[0];
        }
        int preIndex = cars.IndexOf(currentCar);
        preIndex--;
        if (preIndex < 0)
        {
            preIndex = cars.Count - 1;
        }
        currentCar = cars[preIndex];
        return currentCar;
    }
    public Car GetLastCar()
    {
        int lastIndex = cars.IndexOf(currentCar);
        lastIndex--;
        if (lastIndex < 0)
        {
            lastIndex = cars.Count - 1;
        }
        currentCar = cars[lastIndex];
        return currentCar;
    }

    public void Init(PlayShare[] pss)
    {
        for (int i = 0; i < pss.Length; i++)
        {
            // Entries without a body material keep white. Otherwise the color comes from the
            // material's "_DiffuseColor" property.
            var c = Color.white;
            if (pss[i].bodyMaterial)
                c = pss[i].bodyMaterial.GetColor("_DiffuseColor");
            Car car = new Car(i, c);
            cars.Add(car);
        }

        // Forces the first car to be unlocked so the loop below always finds a current car. This
        // needs at least one entry in pss.
        if(cars[0].Locked)
            cars[0].Locked = false;
        // The loop keeps overwriting currentCar, so the last unlocked car ends up current, not the
        // first.
        for (int i = 0; i < cars.Count; i++)
        {
            if (!cars[i].Locked)
            {
                currentCar = cars[i];
            }
        }

        currentColor = currentCar.color;
    }

   
}
