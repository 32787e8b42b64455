/*
 * Decodes one common item row into the ItemBaseDB fields; the constructor sets itemType to
 * CommonItem before any data is read.
 */
namespace HotUpdate.Play
{
	public partial class ComitemDB:ItemBaseDB
	{

		public ComitemDB(){
			itemType = ItemType.CommonItem;
		}
        public override int Read(ByteBuf buf)
		{          
			id  = buf.ReadInt();
			name  = buf.ReadUTFString();
			maxCount  = buf.ReadInt();
			// canPanacea is an int-wide flag where nonzero means true, while directUse, isSellable
			// and isOpenLackTips below are byte-wide. Each read must keep the width the data uses.
			canPanacea  = buf.ReadInt()==0?false:true;
			panaceaCount  = buf.ReadInt();
			isShowToBag  = buf.ReadInt();
			label  = buf.ReadInt();
			quality  = buf.ReadInt();
			icon  = buf.ReadUTFString();
			middleIcon  = buf.ReadUTFString();
			shopIcon  = buf.ReadUTFString();
			dropModel  = buf.ReadInt();
			useDescribe  = buf.ReadUTFString();
			flyTargetType  = buf.ReadInt();
			storeCount  = buf.ReadInt();
			// An int column is consumed and discarded; the read must stay so that sourceDescribe
			// and every later column line up.
			buf.ReadInt();
			sourceDescribe  = buf.ReadUTFString();
			available  = buf.ReadInt();
			jumpWay  = buf.ReadInt();
			jumpParam  = buf.ReadUTFString();
			sellPrice  = buf.ReadInt();
			discardable  = buf.ReadInt();
			directUse  = buf.ReadByte() == 0 ? false : true;
			isSellable  = buf.ReadByte() == 0 ? false : true;
			chatShow  = buf.ReadInt();
			depot  = buf.ReadInt();
			putToShareStashBound  = buf.ReadInt();
			specialTips  = buf.ReadInt();
			system  = buf.ReadInt();
			isShowPopRollTip  = buf.ReadInt();
			isOpenLackTips  = buf.ReadByte() == 0 ? false : true;
			commodityId = buf.ReadUTFString();
			return id;
		}
	}
}
