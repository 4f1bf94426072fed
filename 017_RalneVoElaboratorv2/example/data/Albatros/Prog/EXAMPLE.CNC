COMMENT=Example panel: a hole and a slot on the top face
L=800
H=600
S=18
OFFX=0
OFFY=0
OFFZ=0
OUTFIT=1
UNIT=0
NPPS=0,0
COMPBY=0
[PROGRAM]
