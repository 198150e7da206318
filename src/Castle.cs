using UnityEngine;

namespace TimeManagerEngine
{
    public class Castle : BaseBuilding
    {
		
		[HideInInspector]
		public bool isRestore;
		public GameObject RestoreTower;
       

		/// <summary>
		/// Восстановление
		/// </summary>
		public void Restore()
		{
			//отдельный спрайт на башне чтобы контролировать событие восстановления
			spriteObject.GetComponent<Renderer>().enabled = false;
			RestoreTower.GetComponent<Renderer>().enabled = true;
			isRestore = true;
		}

       
    }
}
