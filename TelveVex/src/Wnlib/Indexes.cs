/*
 * Opens per-part-of-speech index and data readers, and tries a word under several spelling
 * variants for index lookup. next() then returns the non-null lookup results one at a time.
 */
namespace Wnlib
 {
  using System;
  using System.Collections;
  using System.IO;

  public class WNDBpart
  {
   /// <summary>
   /// Registers itself in the static table under p, replacing any earlier instance for that part of
   /// speech. of(p) returns it, or null for an unregistered key.
   /// </summary>
   public WNDBpart(PartOfSpeech p)
   {
    index = new StreamReader(WNDB.IndexFile(p));
    data = new StreamReader(WNDB.DataFile(p));
    fps[p] = this;
   }

   public static WNDBpart of(PartOfSpeech p) { return (WNDBpart)fps[p]; }

   static Hashtable fps = new Hashtable();

   public StreamReader index, data;
  }

  public class Indexes
  {
   private PartOfSpeech fpos;
   private Index[] offsets = new Index[5];
   private int offset = 0;

   /// <summary>
   /// A variant is looked up only if it differs from the lowercased input. For "ice-cream": slot 1
   /// and slot 4 equal the input and stay null, while "ice_cream" and "icecream" are looked up.
   /// </summary>
   public Indexes(string str, PartOfSpeech pos)
   {
    string[] ss = new string[5];
    str = str.ToLower();
    ss[0] = str;
    ss[1] = str.Replace('_', '-');
    ss[2] = str.Replace('-', '_');
    ss[3] = str.Replace("-", "").Replace("_", "");
    ss[4] = str.Replace(".", "");

    offsets[0] = Index.lookup(str, pos);
    for(int i = 1; i < 5; i++)
     if(str != ss[i])
      offsets[i] = Index.lookup(ss[i], pos);
    fpos = pos;
   }

   /// <summary>
   /// Continues from the slot after the last one returned and skips null slots. It returns null
   /// once all five slots are passed.
   /// </summary>
   public Index next()
   {
    for (int i = offset; i < 5; i++)
     if(offsets[i] != null)
     {
      offset = i+1;
      return offsets[i];
     }
    return null;
   }
  }
 }
