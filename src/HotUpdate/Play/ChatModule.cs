/*
 * Sets up the chat system's shared object pools and emoji rendering templates as a managed
 * singleton. Initialize finds the hidden container under the UI object and builds an image pool
 * that clones that container's iconPool child. It then builds ten chat-item pools that differ only
 * in their ChatItemView factory, and prepares emoji actions, the emoji and hyperlink templates,
 * and chat data in that order. Images returned to the pool are reparented back under the hidden
 * container. Clean clears the pools it names and then runs the base cleanup.
 */
using HotUpdate.UIExtern.Emoji;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ChatModule : ManagedSingleton<ChatModule>
    {
        /// <summary>
        /// Hidden container found once in Initialize; pooled images, cloned icons and the two
        /// template objects are parented here, so it must be assigned before any pool or template
        /// uses it.
        /// </summary>
        private Transform root;
        
        public ObjectPool<Image> imgPool { get; private set; }

        /// <summary>
        /// Each chat-item pool shares the same destroy and restore callbacks and differs only in
        /// which ChatItemView factory builds new items.
        /// </summary>
        public ObjectPool<ChatItemView> chatItemPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemSeflPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemSLPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemQLPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemTSPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemXTPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemSystemBroadPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemSystemBroadSelfPool { get; private set; }
        public ObjectPool<ChatItemView> chatItemZM { get; private set; }
        public ObjectPool<ChatItemView> chatItemZMSelf { get; private set; }


        public override void Initialize()
        {
            base.Initialize();
            
            // Throws if no active object named UI exists, since the Find result is used unchecked;
            // a missing Hide child instead leaves root null, which later fails in RawimgCreate and
            // the template setup.
            root = GameObject.Find("UI").transform.Find("Hide");


            imgPool = new ObjectPool<Image>(
                RawimgCreate,
                0,
                30,
                RawimgDestory,
                null,
                RawimgRestore
            );


            chatItemPool = new ObjectPool<ChatItemView>(
                ChatItemView.Create,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );

            chatItemSeflPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateSelf,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            
            
            chatItemSLPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateSL,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            
            

            chatItemQLPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateQL,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            
            
            chatItemTSPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateTS,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            

            chatItemXTPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateXT,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            
            

            chatItemSystemBroadPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateSystemBroad,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );


            chatItemSystemBroadSelfPool = new ObjectPool<ChatItemView>(
                ChatItemView.CreateSystemBroadSelf,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );
            
            chatItemZM = new ObjectPool<ChatItemView>(
                ChatItemView.CreateZM,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );

            chatItemZMSelf = new ObjectPool<ChatItemView>(
                ChatItemView.CreateZMSelf,
                0,
                60,
                ChatItemView.Destory,
                null,
                ChatItemView.Restore
            );

            EmoActions.Initialize();


            // Bare template objects, an Image for emoji and a Text with a Button for hyperlinks,
            // are created here and placed under root; EmojiTemplate receives both together with
            // root.
            GameObject emoPrefab = new GameObject();
            emoPrefab.AddComponent<Image>();
            emoPrefab.name = "emoji";
            emoPrefab.transform.SetParent(root);


            GameObject txtPrefab=new GameObject();
            txtPrefab.AddComponent<Text>();
            txtPrefab.AddComponent<Button>();
            txtPrefab.name = "hyperlink";
            txtPrefab.transform.SetParent(root);

            EmojiTemplate.Initialize(root, emoPrefab, txtPrefab);
            // Chat data is initialized only after the emoji templates exist, and OnInitialize runs
            // last, once the pools and templates are in place.
            ManagedSingleton<ChatData>.Ins.Initialize();

            OnInitialize();
        }

        public override void Clean()
        {
            // Each pool cleared here is emptied with a null argument before base.Clean runs;
            // Initialize must have run first, or these calls hit null pools.
            chatItemPool.Clear(null);
            chatItemSeflPool.Clear(null);
            chatItemSLPool.Clear(null);
            chatItemQLPool.Clear(null);
            chatItemTSPool.Clear(null);
            chatItemXTPool.Clear(null);
            imgPool.Clear(null);
            base.Clean();
        }

        private Image RawimgCreate()
        {
            // Every call clones root's iconPool child afresh, so that child acts as the template;
            // if it is missing, Find returns null and this call throws.
            return GameObject.Instantiate(root.Find("iconPool").gameObject).GetComponent<Image>();
        }

        private void RawimgDestory(Image img)
        {
            // Also skips images whose object was already destroyed, because Unity's overloaded
            // comparison treats those as null.
            if (img != null)
            {
                GameObject.Destroy(img.gameObject);
            }
        }

        private void RawimgRestore(Image img)
        {
            // Reparenting a returned image under root detaches it from whatever object was
            // displaying it.
            img.transform.SetParent(root);
        }
    }
}
