#!/usr/bin/python3
# Writes every data file and placeholder of this Content folder (the original art, sound and data are missing).
# Run: /usr/bin/python3 pritaLix/Content/make_content.py   (Debian python3-pil, fonts-dejavu-core)
# Formats: the readers in Toolkit.cs, iWrapper.cs, ImageFont.cs, FlowProcessor.cs, CYLENIXMesh.cs,
# MeshAnimation.cs, GameEngine.loadLevel and VelronoUtilities.loadAnimation. Integers are big-endian except in
# meshes and Che animations.
import os
import struct
import wave
from PIL import Image, ImageDraw, ImageFont

HERE = os.path.dirname(os.path.abspath(__file__))
DEJAVU = '/usr/share/fonts/truetype/dejavu/'


def write(name, data):
    path = os.path.join(HERE, name)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)


def png(name, w, h, colour):
    path = os.path.join(HERE, name)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    Image.new('RGB', (w, h), colour).save(path)


# ---- plain images: one colour each ----
DARK, MID, BRIGHT = (20, 30, 60), (60, 110, 180), (255, 200, 60)   # sprite slots res/img0..2
png('1.png', 480, 320, (30, 80, 70))                                # IMG_WELBETIX_SPLASH, drawn while loading
for slot, colour in enumerate([DARK, MID, BRIGHT, (128, 128, 128)]):
    png('res/img%d.png' % slot, 512, 512, colour)                   # img3 only loads in the trial version
png('res/tex0.png', 512, 512, (200, 200, 200))                      # 3D texture atlas
# r1 image records 86..92 -> res//<pixelDataId>.png (tunnel yellow, AI, blue, green, purple, bonus; laser)
TUNNEL = [(80, 70, 20), (20, 60, 60), (20, 40, 90), (20, 70, 30), (60, 30, 90), (90, 40, 20), (255, 80, 80)]
for i, colour in enumerate(TUNNEL):
    png('res/%d.png' % (136 + i), 512, 512, colour)

# ---- "tex": 56 regions of res/tex0.png (byte unused, x, y, w, h) ----
write('tex', b''.join(struct.pack('>bhhhh', 0, i % 8 * 64, i // 8 * 64, 64, 64) for i in range(56)))

# ---- "anim" (65 sprite animations) and "im" (their images: texture slot, x, y, w, h) ----
IMAGES = []


def image(slot, w, h):
    if (slot, w, h) not in IMAGES:
        IMAGES.append((slot, w, h))
    return IMAGES.index((slot, w, h))


def frame(slot, x, y, w, h):
    # one image at x, y (relative to the pivot) with collision box 0 covering it
    return {'boxes': [(0, x, y, w, h)], 'images': [(x, y, image(slot, w, h))]}


def anim(w, h, frames, pivot=(0, 0), alphas=None):
    return {'pivot': pivot, 'size': (w, h), 'frames': frames, 'alphas': alphas}


def single(slot, w, h, pivot=(0, 0), alpha=255):
    return anim(w, h, [frame(slot, 0, 0, w, h)], pivot, None if alpha == 255 else [alpha])


def padded(a):
    # menu sprites: 9 frames, so any frame index a menu component sets (0..8) is valid; the rest repeat the first
    n = len(a['frames'])
    a['frames'] = a['frames'] + [i % n for i in range(n, 9)]
    return a


def button(w, h):
    # MenusButton: frames 0..2 left end, middle (tiled by box 0 width), right end; 3..5 the same pressed
    ends = lambda s: [frame(s, 0, 0, 8, h), frame(s, 0, 0, 8, h), frame(s, -8, 0, 8, h)]
    return padded(anim(w, h, ends(1) + ends(2)))


def textbox(w, h, s):
    # MenusTextbox: 9 pieces of a 4-pixel border around the box (0 top left .. 8 bottom right), edges 8 long
    pieces = [(-4, -4, 4, 4), (0, -4, 8, 4), (0, -4, 4, 4), (-4, 0, 4, 8), (0, 0, 8, 8), (0, 0, 4, 8),
              (-4, 0, 4, 4), (0, 0, 8, 4), (0, 0, 4, 4)]
    return anim(w, h, [frame(s, *p) for p in pieces])


def hud_arrow(w, h, pivot):
    # frames 0 normal, 1 pressed, 2 faded
    return anim(w, h, [frame(1, 0, 0, w, h)] * 3, pivot, [128, 224, 64])


LAYOUT = {'boxes': [(i, 140, 70 + 48 * i, 200, 40) for i in range(5)], 'images': []}   # main-menu button slots
# 0 scrolling particle, 1 computer-screen background, 2 menu background, 3 back and 4 main-menu buttons
ANIMS = [single(2, 4, 4, (2, 2)), single(0, 480, 320), single(0, 480, 320), button(200, 40), button(200, 40)]
ANIMS += [single(2, 56, 56)] * 7                                    # 5..11 HUD power-ups
ANIMS += [single(1, 56, 56, alpha=128), single(2, 56, 56, alpha=96)]  # 12 empty slot, 13 highlight
ANIMS += [hud_arrow(80, 80, (0, 80)), hud_arrow(80, 80, (80, 80)), hud_arrow(96, 16, (48, 8))]   # 14..16
ANIMS += [padded(single(1, 40, 40))]                                # 17 HUD pause
ANIMS += [textbox(440, 50, 1), textbox(440, 50, 2), textbox(440, 50, 1)]   # 18..20 achievements
ANIMS += [padded(single(2, 240, 60))]                               # 21 logo
# 22 achievement progress bar: frame 2 its end, frame 1 repeated leftwards (MenusAchievementTextbox)
ANIMS += [padded(anim(400, 8, [frame(2, 0, 0, 8, 8), frame(2, 0, 0, 8, 8), frame(2, -8, 0, 8, 8)]))]
# 23 overlay box, 24 and 25 main-menu layout (static, in), 26 text box
ANIMS += [textbox(280, 150, 1), anim(480, 320, [LAYOUT]), anim(480, 320, [LAYOUT]), textbox(280, 150, 1)]
ANIMS += [button(200, 40), button(200, 40)]                         # 27 pause-menu, 28 text-box buttons
# 29, 30, 32, 33 arrows, 31 power-up box shadow
ANIMS += [single(2, 16, 16, (8, 8))] * 2 + [single(0, 26, 14, (13, 6))] + [single(2, 16, 16, (8, 8))] * 2
ANIMS += [button(200, 30), padded(single(2, 16, 20))]               # 34 computer-screen button, 35 lock
ANIMS += [single(1, 26, 14, (13, 6))] * 3                           # 36..38 power-up containers
ANIMS += [single(2, 24, 13, (12, 6))] * 24                          # 39..62 power-up icons
ANIMS += [padded(single(2, 200, 40)), padded(single(1, 200, 40))]  # 63 premium upsell, 64 other game
assert len(ANIMS) == 65


def encode_anim(a):
    frames = a['frames']
    alphas = a['alphas'] or [255] * len(frames)
    new = [f for f in frames if isinstance(f, dict)]
    vals = list(a['pivot']) + [v for f in new for b in f['boxes'] for v in b[1:]] + \
        [v for f in new for i in f['images'] for v in i[:2]]
    wide = not all(-128 <= v <= 127 for v in vals) or not all(0 <= v <= 255 for v in a['size'])
    co = (lambda *v: struct.pack('>%dh' % len(v), *v)) if wide else None
    signed = co or (lambda *v: struct.pack('%db' % len(v), *v))
    unsigned = co or (lambda *v: struct.pack('%dB' % len(v), *v))
    count = 0 if len(frames) == 1 and alphas == [255] else len(frames)
    shorts = 5 + 3 * len(frames) + sum(2 + 5 * len(f['boxes']) + 4 * len(f['images']) for f in new)
    out = struct.pack('>HBB', shorts, 1 if wide else 0, count) + signed(*a['pivot']) + unsigned(*a['size'])
    if count:
        out += bytes(255 if isinstance(f, dict) else f for f in frames) + bytes([100] * count) + bytes(alphas)
    for f in new:
        for t, x, y, w, h in f['boxes']:
            out += bytes([t + 1]) + signed(x, y) + unsigned(w, h)
        out += b'\0'
        for x, y, i in f['images']:
            out += b'\1' + signed(x, y) + b'\0' + struct.pack('>i', i)
        out += b'\0'
    return out


blobs = [encode_anim(a) for a in ANIMS]
table, offset = b'', 4 + 6 * len(blobs)
for b in blobs:
    table += struct.pack('>ih', offset, len(b))
    offset += len(b)
write('anim', struct.pack('>i', len(blobs)) + table + b''.join(blobs))
write('im', b''.join(struct.pack('>bhhhh', s, 0, 0, w, h) for s, w, h in IMAGES))

# ---- "sk": softkeys (id, text id, image -1, type 0 ok / 1 edit / 2 back / 3 exit / 4 erase) ----
SOFTKEYS = [(0, 250, 0), (1, 247, 0), (2, 253, 0), (3, 241, 1), (4, 238, 1), (5, 236, 2), (6, 243, 3), (7, 246, 2),
            (8, 242, 4), (9, 248, 0), (10, 240, 0), (11, 237, 2), (12, 245, 0), (13, 244, 0), (14, 252, 0),
            (15, 239, 0), (37, 140, 0)]
write('sk', bytes([len(SOFTKEYS)]) + b''.join(struct.pack('>biib', k, t, -1, y) for k, t, y in SOFTKEYS))

# ---- bitmap fonts: sheet <n>.png with DejaVu glyphs, metrics file <n+1> ----
CHARS = list(range(0x20, 0x7F)) + list(range(0xA0, 0x100))
FONTS = [(2, 'DejaVuSans-Bold.ttf', 15, (255, 255, 255)),          # HEADLINES (titles, buttons, softkeys)
         (4, 'DejaVuSans.ttf', 13, (255, 255, 255)),               # LIGHT (texts)
         (6, 'DejaVuSansMono.ttf', 13, (150, 255, 150)),           # AI (computer screen)
         (8, 'DejaVuSans.ttf', 13, (255, 240, 200))]               # NOBORDER (tutorials)
for rid, ttf, size, colour in FONTS:
    font = ImageFont.truetype(DEJAVU + ttf, size)
    ascent, descent = font.getmetrics()
    cells, x, y = [], 0, 0
    for c in CHARS:
        w = round(font.getlength(chr(c)))
        if x + w > 256:
            x, y = 0, y + ascent + descent + 1
        cells.append((x, y, w))
        x += w + 1
    mask = Image.new('L', (256, y + ascent + descent), 0)
    draw = ImageDraw.Draw(mask)
    for c, (x, y, w) in zip(CHARS, cells):
        draw.text((x, y), chr(c), font=font, fill=255)
    sheet = Image.merge('RGBA', [Image.new('L', mask.size, v) for v in colour] + [mask])
    sheet.save(os.path.join(HERE, '%d.png' % rid))
    data = struct.pack('>hbbb', len(CHARS), 0, ascent, descent)
    for first, run in [(0x20, cells[:95]), (0xA0, cells[95:])]:
        data += struct.pack('>BH', len(run), first)
        data += b''.join(struct.pack('>Bhbbb', x, y, w, ascent + descent, ascent) for x, y, w in run)
    write(str(rid + 1), data)

# ---- level files: grids of tiles (. none, a b basic colours 0 1, w weak spot = colour 2, r rock, m metal,
# u unbreakable), then sections: colour profile, the power-ups that may drop, no rotating rows ----
TILE = {'.': 0, 'a': 1, 'b': 4, 'w': 7, 'r': 10, 'm': 13, 'u': 16}
POWERUPS = [p for p in range(27) if p not in (8, 9, 20, 22, 25)]


def level(rows, profile=0, powerups=True):
    width = max(len(r) for r in rows)
    out = bytes([width, len(rows)]) + b''.join(bytes(TILE[c] for c in r.ljust(width, '.')) for r in rows)
    if not powerups:                                                # boss critters read no section
        return out + struct.pack('>h', 0)
    return out + struct.pack('>hBBB', 1, 0, profile, len(POWERUPS)) + bytes(POWERUPS) + struct.pack('>hhB', 0, 0, 0)


def level_file(blocks, index):
    # u8 count, int32 per level (data position - position after the int), shared blocks
    data, pos, start = b'', [], 1 + 4 * len(index)
    for b in blocks:
        pos.append(start + len(data))
        data += b
    table = b''.join(struct.pack('>i', pos[b] - (5 + 4 * i)) for i, b in enumerate(index))
    return bytes([len(index)]) + table + data


CLASSIC = [
    ['', '', '..aaaaaaaaaaaaaaaa', '..bbbbbbbbbbbbbbbb', '..aaaaaaaaaaaaaaaa'],
    ['', '.a.b.a.b.a.b.a.b.a', '..b.a.b.a.b.a.b.a.b', '.a.b.a.b.a.b.a.b.a', '..b.a.b.a.b.a.b.a.b'],
    ['', '.........rr', '........raar', '.......rabbar', '......rabaabar', '.....rabbaabbar'],
    ['', '..mmmm..mmmm..mmmm', '..aaaa..bbbb..aaaa', '..bbbb..aaaa..bbbb', '', '.u....u......u....u'],
    ['', '.rrrrrrrrrrrrrrrrrr', '.r................r', '.r..aaaaaaaaaaaa..r', '.r..bbbbbbbbbbbb..r'],
]
# classic levels 0..98 and the bonus levels (indices 0..59 of the same file) share these layouts
write('0', level_file([level(rows, n % 4) for n, rows in enumerate(CLASSIC)], [i % 5 for i in range(99)]))
BOSSES = [
    ['', '.......aaaaaa', '.......abwwba', '.......abwwba', '.......aaaaaa'],             # 0 Brainard
    ['', '......abbbbbba', '......abwwwwba'],                                          # 1 Mass
    ['.....abwbaabwba', '.....bababababa', '.....awbababawa', '.....bababababa'],      # 2 Wall: 4 rows of 10
    ['aa', 'ww'],                                                                      # 3 Mass critter
    ['', '...aaa......aaa', '...awa......awa', '...aaa......aaa'],                     # 4 Twins
    ['', '........www', '........aba', '........bab', '........aba', '........bab', '........aba'],  # 5 Tower
    ['', '....aaaaaaaaaaaa', '....aaaaaaaaaaaa', '....bwbwbwbwbwbw'],                # 6 Fortress
    ['bw'],                                                                            # 7 Fortress critter
    ['', '....mmmmmmmmmmmm', '....bwwwwwwwwwwb', '....u....uu....u', '....aaaaaaaaaaaa'],  # 8 Classic
]
boss = level_file([level(r, 1, k not in (3, 7)) for k, r in enumerate(BOSSES)], range(9))

# ---- menu flow (FlowProcessor): no menu screens, 7 game screens (states 0..6), 4 branches (7..10) ----
TARGETS = [0, 3, 3, 3, 1, 4, 1, 1, 1, 1, 1, 4, -1, 3, 3, 3]           # state each event 0..15 leads to
SCREENS = [[5], [11], [4], [4], [], [5], [5]]                        # events; the first fires on DEFAULT_EVENT
BRANCHES = [(13, 4), (4, 5), (0, 4), (5, 5)]                         # events when true / false
records = [bytes([len(s)] + s) for s in SCREENS] + [bytes(b) for b in BRANCHES]
start = 2 + 2 * len(TARGETS) + 4 + 3 * len(records) + 1
offsets = [start + sum(len(r) for r in records[:i]) for i in range(len(records))]
flow = bytes([len(TARGETS), 0]) + struct.pack('>%dh' % len(TARGETS), *TARGETS) + bytes([0, 0, 7, 4])
flow += bytes([255] * len(records)) + struct.pack('>%dh' % len(records), *offsets) + bytes([5]) + b''.join(records)


# ---- meshes: one plain box (little-endian: vertices x, -z, y; triangles; 4 UVs; UV index per triangle) ----
def box(hx, hy, hz, cx=0, cy=0, cz=0):
    v = [(cx + (hx if i & 1 else -hx), cy + (hy if i & 2 else -hy), cz + (hz if i & 4 else -hz)) for i in range(8)]
    faces = [(0, 4, 6, 2), (1, 3, 7, 5), (0, 1, 5, 4), (2, 6, 7, 3), (0, 2, 3, 1), (4, 5, 7, 6)]  # outward, CCW
    tris = [t for a, b, c, d in faces for t in ((a, b, c), (a, c, d))]
    ints = [8, 12] + [n for x, y, z in v for n in (x, -z, y)] + [n for t in tris for n in t]
    ints += [4, 0, 0, 256, 0, 256, 256, 0, 256, 12] + [n for _ in faces for n in (0, 1, 2, 0, 2, 3)]
    return struct.pack('<%di' % len(ints), *ints)


MESHES = {2: box(6000, 50, 6000), 3: box(54, 54, 54), 4: box(16, 16, 16), 5: box(40, 20, 40),
          6: box(20, 20, 60), 7: box(40, 40, 40), 8: box(10, 10, 40), 9: box(35, 35, 35), 10: box(200, 20, 30),
          11: box(40, 40, 40), 16: box(228, 25, 35), 17: box(228, 1, 35), 18: box(50, 50, 50), 19: box(50, 50, 50),
          20: box(30, 30, 30), 21: box(54, 1, 54), 22: box(150, 150, 150), 23: box(20, 20, 20),
          24: box(40, 40, 40), 25: box(50, 50, 50), 26: box(50, 50, 50), 27: box(100, 100, 100),
          28: box(20, 20, 20), 29: box(400, 1, 400)}
MESHES.update({i: box(54, 54, 54) for i in range(12, 16)})          # fireballs (unread)
MESHES.update({i: box(55, 10, 70) for i in range(30, 69)})          # 3D font glyphs 0-9 A-Z / - +
# Che (drawn turned half a turn about x: here +y is up, +z faces the camera): head and jaw; the other parts
# (dark effect, mouths, eyes and their glow) sit inside them
MESHES.update({69: box(60, 50, 50, 0, 20), 70: box(30, 5, 40, 0, -45), 71: box(55, 20, 50, 0, -60),
               72: box(14, 12, 40, -28, 40), 73: box(12, 10, 40, -28, 40), 74: box(14, 12, 40, 28, 40),
               75: box(12, 10, 40, 28, 40), 76: box(30, 6, 40, 0, -10), 77: box(70, 60, 60, 0, 20),
               78: box(60, 50, 50, 0, 20)})
# Che part animations 79..85: identity frames (translation 0, quaternion w 1, scale 0.1 drawn x10)
CHE_ANIM = struct.pack('<h', 500) + struct.pack('<10h', 0, 0, 0, 32000, 0, 0, 0, 3200, 3200, 3200) * 500

# ---- pack "r1": total length, entry count, absolute offsets, entries (RIDs 65536..65774) ----
entries = [b''] * 239
entries[0], entries[1] = flow, boss
for i, m in MESHES.items():
    entries[i] = m
for i in range(79, 86):
    entries[i] = CHE_ANIM
for i in range(86, 93):                                             # image records: format byte, pixel data id
    entries[i] = struct.pack('>bi', 0, 136 + i - 86)
pos, offsets = 8 + 4 * len(entries), []
for e in entries:
    offsets.append(pos)
    pos += len(e)
write('r1', struct.pack('>ii', pos, len(entries)) + struct.pack('>%di' % len(entries), *offsets) + b''.join(entries))

# ---- sounds: one short silent WAV built by the content pipeline into <rid>.xnb for every RID_SND_* ----
with wave.open(os.path.join(HERE, 'silent.wav'), 'wb') as w:
    w.setnchannels(1)
    w.setsampwidth(2)
    w.setframerate(22050)
    w.writeframes(b'\0\0' * 2205)
SOUNDS = list(range(10, 86)) + list(range(89, 135)) + [10000, 10001, 10002]
write('medium.spritefont', b'''<?xml version="1.0" encoding="utf-8"?>
<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">
  <Asset Type="Graphics:FontDescription">
    <FontName>DejaVu Sans</FontName>
    <Size>12</Size>
    <Spacing>0</Spacing>
    <UseKerning>true</UseKerning>
    <Style>Regular</Style>
    <DefaultCharacter>*</DefaultCharacter>
    <CharacterRegions>
      <CharacterRegion><Start>&#32;</Start><End>&#255;</End></CharacterRegion>
    </CharacterRegions>
  </Asset>
</XnaContent>
''')
mgcb = '''/outputDir:bin/$(Platform)
/intermediateDir:obj/$(Platform)
/platform:DesktopGL
/config:
/profile:Reach
/compress:False

#begin medium.spritefont
/importer:FontDescriptionImporter
/processor:FontDescriptionProcessor
/processorParam:PremultiplyAlpha=True
/processorParam:TextureFormat=Compressed
/build:medium.spritefont

#begin silent.wav
/importer:WavImporter
/processor:SoundEffectProcessor
/processorParam:Quality=Best
''' + ''.join('/build:silent.wav;%d.wav\n' % r for r in SOUNDS)
write('Content.mgcb', mgcb.encode())
