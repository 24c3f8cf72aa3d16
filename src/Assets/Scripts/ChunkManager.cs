/*
 * Keeps one scene-wide chunk registry. On Awake it claims the static singleton and collects each
 * direct child that is tagged as a chunk and has a Chunk component. UpdateCurrentChunk records the
 * active chunk, then asks the camera controller, if one exists, to re-read it.
 */
using System.Collections.Generic;
using UnityEngine;
using Interfacefile;

namespace Chunkfile
{
    public class ChunkManager : MonoBehaviour
    {
        public static ChunkManager singleton;
        public Chunk cur_chunk;
        public List<Chunk> chunks = new List<Chunk>();
        void Awake()
        {
            if(singleton == null)
            {
                singleton = this;
            }
            else
            {
                // Destroy is deferred to the end of the frame, so a duplicate still runs
                // GetAllChunks on its own children before it goes.
                Destroy(gameObject);
            }
            GetAllChunks();
        }
        // 获取全部区块
        void GetAllChunks()
        {
            chunks.Clear();
            foreach(Transform child in transform)
            {
                if(child.CompareTag(IString.TAG_Chunk) && child.GetComponent<Chunk>()!=null)
                {
                    Chunk chunk = child.GetComponent<Chunk>();
                    chunks.Add(chunk);
                }
            }
        }
        // 更新当前区块引用
        public void UpdateCurrentChunk(Chunk chunk)
        {
            cur_chunk = chunk;
            // The camera is called only after cur_chunk is assigned, so it reads the new chunk.
            Camerafile.CameraControl.singleton?.GetChunk();
        }
    }
}
