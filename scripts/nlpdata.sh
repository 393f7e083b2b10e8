#!/bin/bash
# Makes the NLP data that NLP reads. Under DEST_CLASSLIBS: NLP/LEXICON (the closed-class words shipped in
# data/NLP/LEXICON.closed, then every one-word lemma of WordNet's index files and irregular forms of its
# exception lists, tags most frequent first) and NLP/lex.dat made from it by NLP's own MakeLex.
# Under DEST_XML: StopWordList.txt (sorted, as StopListProc's BinarySearch needs).
# Usage: scripts/nlpdata.sh DEST_CLASSLIBS DEST_XML   (WordNet folder: $WORDNET_PATH, else Debian's)
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
LIB=$(mkdir -p "$1/NLP" && cd "$1" && pwd)/ XML=$(mkdir -p "$2" && cd "$2" && pwd)/
W=${WORDNET_PATH:-/usr/share/wordnet/}
cp "$ROOT/data/StopWordList.txt" "$XML"
{
  cat "$ROOT/data/NLP/LEXICON.closed"
  {
    for p in noun:NN verb:VB adj:JJ adv:RB; do
      awk -v t="${p#*:}" '!/^ / && $1 !~ /_/ { print $1, t, $(6 + $4) }' "$W/index.${p%:*}"
    done
    awk '$1 !~ /_/ { print $1, "NNS", -1 }' "$W/noun.exc"
    awk '$1 !~ /_/ { print $1, "VBD", -1 }' "$W/verb.exc"
    awk '$1 !~ /_/ { print $1, ($1 ~ /est$/ ? "JJS" : "JJR"), -1 }' "$W/adj.exc"
  } | LC_ALL=C sort -k1,1 -k3,3nr |
    awk '$1 != w { if (w != "") print l; w = $1; l = $1 } index(l " ", " " $2 " ") == 0 { l = l " " $2 } END { print l }'
} > "$LIB/NLP/LEXICON"
T=$(mktemp -d); trap 'rm -rf "$T"' EXIT
dotnet build "$ROOT/NLP/NLP.csproj" -o "$T" -nologo -v q > "$T/build.log" || { cat "$T/build.log"; exit 1; }
echo 'class R { static void Main() { new NLP.MakeLex(); } }' > "$T/r.cs"
mcs -r:"$T/NLP.dll" -r:System.Web -out:"$T/r.exe" "$T/r.cs"
printf '<configuration><appSettings><add key="ClassLibrariesPath" value="%s"/></appSettings></configuration>\n' "$LIB" > "$T/r.exe.config"
MONO_IOMAP=all mono "$T/r.exe"
