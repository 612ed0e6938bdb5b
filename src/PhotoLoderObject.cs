/*
 * Steps the enumerator given to SetEnumer once per frame in Update, and destroys its own
 * GameObject when Destroy is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	public class PhotoLoderObject : MonoBehaviour
	{
		IEnumerator ennumirater;
		void Update()
		{
			if (null != ennumirater) ennumirater.MoveNext();
		}

		public void SetEnumer(IEnumerator up)
		{
			ennumirater = up;
		}

		public void Destroy()
		{
			Destroy(gameObject);
		}
	}
