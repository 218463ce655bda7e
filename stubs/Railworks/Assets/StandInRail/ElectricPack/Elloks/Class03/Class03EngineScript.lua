-- Stand-in engine script of the Class03 electric, under a folder FolderNames.txt must name (Elloks).
function Update (interval)
end
