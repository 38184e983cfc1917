/*
 * Keeps one persistent manager that records where furniture stands in each scene and rebuilds it
 * when a scene loads. Awake loads the furniture prefabs and merges duplicates, and OnSceneLoaded
 * calls Init. Init either restores the room from PPNGameData or records the pieces the scene
 * already has. Each placed MovableObject holds its own record, so Remove can take it out of the
 * shared FurnitureData again.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Save;
using Assets.Plugins.RichUnity.Utils;
using Assets.Scripts.Movables;
using Assets.Scripts.Save.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Items
{
	public class FurnitureManager : ObjectSceneLimiter
	{
		public enum FurniturePlaces
		{
			Floor,
			Ceiling,
			Wall,
			Outside
		}

		/// <summary>
		/// Set by the first manager to wake; later copies hand their pieces to it and destroy
		/// themselves.
		/// </summary>
		public static FurnitureManager Instance;
		/// <summary>
		/// Prefab catalogue loaded from Resources; saved records are matched against these prefab
		/// names.
		/// </summary>
		public List<FurniturePiece> FurniturePieces;
		/// <summary>
		/// Obtained in Init, so AddFurniturePiece and Remove need Init to have run with save data
		/// present.
		/// </summary>
		FurnitureData furnitureData;

		public override void Awake()
		{
			if (Instance == null)
			{
				base.Awake();
				Instance = this;

				FurniturePiece[] furniturePiecePrefabs = Resources.LoadAll<FurniturePiece>("Prefabs/Items/Furniture");
				FurniturePieces = new List<FurniturePiece>(furniturePiecePrefabs.Length);
				foreach (var item in furniturePiecePrefabs)
					FurniturePieces.Add(item);

				transform.position = Vector3.zero;
			}
			else if (Instance != this)
			{
				// A later copy comes with a newly loaded scene: the old instance's pieces are
				// destroyed at once, and this scene's pieces move under the persistent instance,
				// so they outlive this object.
				FurniturePiece[] currentPieces = Instance.GetComponentsInChildren<FurniturePiece>();
				foreach (var item in currentPieces)
				{
					item.transform.Translate(300, 300, 300);
					DestroyImmediate(item.gameObject);
				}

				FurniturePiece[] newPieces = GetComponentsInChildren<FurniturePiece>();
				foreach (var item in newPieces)
					item.transform.parent = Instance.transform;

				Destroy(gameObject);
			}

			// Runs in both branches, including for a copy that Destroy removes at the end of the
			// frame.
			DontDestroyOnLoad(gameObject);
		}

		public override void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			base.OnSceneLoaded(scene, mode);
			Init();
		}

		public void AddFurniturePiece(FurniturePiece furniturePieceOnScene)
		{
			FurnitureData.FurniturePieceData newFurnitureData = new FurnitureData.FurniturePieceData();
			newFurnitureData.Position = furniturePieceOnScene.transform.localPosition;

			MovableObject movableObject = furniturePieceOnScene.GetComponentInChildren<MovableObject>();
			if (movableObject.Flippable)
			{
				newFurnitureData.Flippable = true;
				newFurnitureData.FlipX = movableObject.FlipX;
			}

			// Scene names like "Sofa (1)" or "Sofa(Clone)" are cut at the first space or
			// parenthesis to "Sofa"; with no matching prefab the record keeps an empty name.
			string name = string.Empty;
			for (int i = 0; i < FurniturePieces.Count; i++)
			{
				if (furniturePieceOnScene.name.Split(' ', '(')[0].Equals(FurniturePieces[i].name))
				{
					name = FurniturePieces[i].name;
					break;
				}
			}
			newFurnitureData.Name = name;

			// Throws KeyNotFoundException unless the active scene already has a list, and Init
			// creates one only when the room is saved or has pieces.
			furnitureData.FurniturePiecesDict[SceneManager.GetActiveScene().name].Add(newFurnitureData);
			// The same object as in the list, so Remove finds it by this reference.
			movableObject.FurniturePieceData = newFurnitureData;
		}

		public void Remove(MovableObject obj)
		{
			furnitureData.FurniturePiecesDict[SceneManager.GetActiveScene().name].Remove(obj.FurniturePieceData);
		}

		void Init()
		{
			PPNGameData ppnGameData = DataSaveManager.Instance.GetData<PPNGameData>();
			if (ppnGameData != null)
			{
				furnitureData = ppnGameData.FurnitureData;

				string roomName = SceneManager.GetActiveScene().name;
				FurniturePiece[] currentPieces = GetComponentsInChildren<FurniturePiece>();

				// A saved room wins: pieces present now are destroyed (Destroy waits until frame
				// end) and the saved ones are rebuilt by prefab name under this manager.
				if (furnitureData.FurniturePiecesDict.ContainsKey(roomName))
				{
					foreach (var item in currentPieces)
					{
						item.transform.Translate(300, 300, 300);
						Destroy(item.gameObject);
					}

					List<FurnitureData.FurniturePieceData> furniturePieceDatas = furnitureData.FurniturePiecesDict[roomName];
					foreach (var furniturePieceData in furniturePieceDatas)
					{
						// Find returns null when no prefab has the saved name; that record is skipped
						// and kept.
						FurniturePiece prefab = FurniturePieces.Find((piece) =>
						{
							return piece.name.Equals(furniturePieceData.Name);
						});
						if (prefab == null)
							continue;
						FurniturePiece furniturePieceOnScene = Instantiate(prefab, transform);

						MovableObject movableObject = furniturePieceOnScene.GetComponentInChildren<MovableObject>();
						// Local position, matching what AddFurniturePiece stored.
						furniturePieceOnScene.transform.localPosition = furniturePieceData.Position;
						if (furniturePieceData.Flippable)
							movableObject.FlipX = furniturePieceData.FlipX;

						movableObject.FurniturePieceData = furniturePieceData;
					}
				}
				// no saved furniture for this room, but the scene has pieces
				else if (currentPieces.Length > 0)
				{
					List<FurnitureData.FurniturePieceData> furniturePieceDatas = new List<FurnitureData.FurniturePieceData>(currentPieces.Length);
					furnitureData.FurniturePiecesDict.Add(roomName, furniturePieceDatas);

					foreach (var furniturePieceOnScene in currentPieces)
						AddFurniturePiece(furniturePieceOnScene);
				}
			}
		}
	}
}
