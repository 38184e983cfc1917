/*
 * Food the pony eats in Bites bites, each feeding it the FoodDescription value; it is full until
 * the first bite and is removed after the last.
 */
namespace Assets.Scripts.Items
{
    public class Food : Toy
    {
        public int Bites = 3;
        private int bitesTaken;

        public bool IsFull
        {
            get { return bitesTaken == 0; }
        }

        public override void Activate()
        {
            bitesTaken++;
            pony.Feed(GetComponent<FoodDescription>().Value, true, true);
            if (bitesTaken >= Bites)
            {
                PlayItemsManager.Instance.Remove(this);
                Destroy(gameObject);
            }
        }
    }
}
