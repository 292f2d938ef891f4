#!/usr/bin/env python3
"""Writes the blank placeholder content of the Atom game: MonoGame 3.8 DesktopGL .xnb files.

  textures  (Texture2D, Color, premultiplied alpha, 1 mip, LZ4-compressed)  flat circles, rings, bars
  sounds    (SoundEffect, 0.1 s of silence, PCM 16-bit mono 44100 Hz)
  songs     (Song .xnb + a 1 s silent .ogg beside it)               .ogg made by `oggenc` (vorbis-tools)
  effects   (Effect, MGFX v10 OpenGL: a pass-through GLSL pixel shader, vertex shader -1,
             sampler ps_s0 bound to parameter `Texture`, plus the parameters in EFFECTS)
  fonts     (SpriteFont, DejaVu Sans, chars 32-126 + U+00A0, U+202F, default '?')  built by `mgcb`

Run from anywhere:  python3 make_placeholders.py  (it writes next to itself; same input -> same bytes)
External tools, only for songs and fonts (that part is skipped with a note if the tool is missing):
  apt-get install vorbis-tools fonts-dejavu-core libfreetype-dev   (libfreetype.so is needed by mgcb on arm64)
  dotnet tool install --global dotnet-mgcb --version 3.8.3  (mgcb on PATH, or e.g. MGCB="dotnet mgcb" with a local tool)
Everything else uses the Python standard library only.
"""
import os, shlex, shutil, struct, subprocess, tempfile

HERE = os.path.dirname(os.path.abspath(__file__))

# ---------------------------------------------------------------- tables
COLORS = {  # r, g, b
    'gold': (255, 200, 40), 'goldDark': (170, 120, 20), 'blue': (60, 120, 255), 'green': (60, 200, 80),
    'red': (230, 50, 50), 'violet': (160, 80, 230), 'violetDark': (100, 40, 150), 'gray': (150, 150, 150),
    'orange': (255, 140, 30), 'darkBlue': (20, 40, 140), 'darkGray': (70, 70, 70), 'darkGreen': (20, 100, 40),
    'darkRed': (120, 20, 20), 'white': (255, 255, 255),
}
ENEMY = ['blue', 'green', 'red', 'gray', 'orange', 'darkBlue', 'darkGray', 'darkGreen', 'darkRed', 'white']
ALPHA = {'atomStep1': 110, 'atomStep2': 255, 'atomStep4': 90, 'atomStep5': 90}  # halo/additive layers are faint

# path, width, height, shape, (r, g, b, a)
TEXTURES = [(f'TEX/ENEMIES/atomStep{n}_{c}', 64, 64, 'disc', COLORS[c] + (ALPHA[f'atomStep{n}'],))
            for n in (1, 2, 4) for c in ENEMY + ['violet' if n != 2 else 'violetDark']]
TEXTURES += [(f'TEX/PLAYER/{n}_{c}', 64, 64, 'disc', COLORS[c] + (ALPHA[n],))
             for n, c in [('atomStep1', 'gold'), ('atomStep2', 'goldDark'), ('atomStep4', 'gold'),
                          ('atomStep4', 'white'), ('atomStep5', 'gold')]]
TEXTURES += [
    ('TEX/PLAYER/atomStep3',      64,  64, 'disc',  (30, 30, 45, 255)),     # dark core
    ('TEX/ENEMIES/atomStep3',     64,  64, 'disc',  (30, 30, 45, 255)),
    ('TEX/PLAYER/bullet2',       225,  14, 'fill',  (255, 220, 90, 200)),   # origin (225,7) = right-edge middle
    ('TEX/player/bomb',          128, 128, 'ring',  (120, 255, 120, 200)),
    ('TEX/ENEMIES/linkAtom',     100,  30, 'fill',  (190, 255, 255, 200)),  # 10:3 bar
    ('TEX/ENEMIES/blackHole',     64,  64, 'disc',  (10, 0, 20, 255)),
    ('TEX/ENEMIES/isDead',        64,  64, 'disc',  (90, 90, 90, 160)),
    ('TEX/BACKGROUND2/SKY01',    256, 256, 'fill',  (8, 12, 40, 255)),      # opaque dark blue tile
    ('TEX/BACKGROUND2/SKY02',    256, 256, 'dots',  (200, 220, 255, 255)),  # transparent, a few dots
    ('TEX/BACKGROUND2/SKY03',    256, 256, 'dots2', (120, 140, 200, 160)),
    ('tex/Grid/borderLine',       16,  16, 'fill',  (190, 255, 255, 255)),
    ('TEX/HUB/LIFE',              64,  64, 'disc',  COLORS['gold'] + (255,)),
    ('TEX/HUB/BOMB',              64,  64, 'ring',  COLORS['green'] + (255,)),
    ('tex/menu/Talnenor',       1280, 720, 'block', (255, 170, 40, 255)),   # logo block on transparent
    ('tex/menu/helper',         1280, 720, 'panel', (20, 30, 70, 210)),     # flat panel
    ('Particle/AtomWhite_16',     16,  16, 'disc',  (255, 255, 255, 255)),
    ('Particle/AtomGold_16',      16,  16, 'disc',  COLORS['gold'] + (255,)),
    ('Particle/smoke',           128, 128, 'disc',  (180, 180, 180, 90)),   # engine-only, optional
    ('Particle/smoke_256',       256, 256, 'disc',  (180, 180, 180, 90)),
]

SOUNDS = ['electricity', 'Bullet 2_mod_vol025', 'esplosione 3', 'esplosione 6',
          'Morte Giocatore 1', 'Nascita Giocatore', 'Morte Nemico 3_mod_vol025']   # AUDIO/EFFECT/...
SONGS = ['InMenu', 'InGame']                                                        # AUDIO/MUSIC/...

# path, pixel size of the em square (~10 px per world unit), ttf
TTF = '/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf'
FONTS = [('tex/menu/menu_VL', 80, '/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf'),  # title "Atom"
         ('tex/menu/menu_L', 44, TTF), ('TEX/MENU/MENU_L', 44, TTF),                        # menu buttons
         ('TEX/MENU/MENU_M', 30, TTF),                                                      # high-score table
         ('TEX/HUB/score_L', 36, TTF), ('TEX/HUB/menu_L', 44, TTF)]                         # HUD, pause menu

# Effect parameters (every effect also gets `Texture`, a Texture2D bound to sampler ps_s0).
# type: float, float2, float4, float4x4, int, or ('struct', count, [members]).
LUCE = [('attivo', 'float'), ('AspectRatio', 'float'), ('tipo', 'float'), ('cono', 'float'),
        ('pointA', 'float2'), ('pointB', 'float2'), ('distLineOriginal', 'float'), ('distLine', 'float'),
        ('normalizeLine', 'float2'), ('dotNormalizeLine', 'float'), ('radianti', 'float'), ('Radius', 'float'),
        ('Center', 'float2'), ('ColorLight', 'float4'), ('Intensity', 'float'), ('Scala', 'float'),
        ('Attenuation', 'float'), ('Radiosity', 'float')]  # the last two: LightManagerAtom.UpdateSub
EFFECTS = {
    'LightsNew': [('MatrixTransform', 'float4x4'), ('attenuationAmbientColor', 'float4'),
                  ('luce', ('struct', 10, LUCE))],
    'Electric': [('color', 'float4')] + [(n, 'float') for n in (
        'height', 'time_0_X', 'glowStrength', 'glowFallOff', 'ambientGlow', 'ambientGlowHeightScale',
        'speed', 'sampleDist', 'vertNoise')],
    'Ripples': [(n, 'float') for n in ('Amplitude', 'Frequency', 'Phase', 'FalloffMultiplier')],
    'Blur': [], 'BorderCircle': [], 'ColorKeyAlphaEffect': [], 'ColorMultiple': [], 'Lights': [],
    'SmoothMagnifyManager': [],
}
GLSL = b'''#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif

uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;

void main()
{
	gl_FragColor = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;
}
'''


# ---------------------------------------------------------------- xnb container
def s7(n):  # .NET 7-bit encoded int
    b = bytearray()
    while n >= 0x80:
        b.append(n & 0x7F | 0x80)
        n >>= 7
    return bytes(b + bytes([n]))


def sstr(s):
    b = s.encode('utf-8')
    return s7(len(b)) + b


def lz4_block(src):  # greedy LZ4 block compressor (MonoGame reads XNB flag 0x40 as one raw LZ4 block)
    n, out, table, i, anchor = len(src), bytearray(), {}, 0, 0

    def ext(v):  # length extension bytes
        if v >= 15:
            v -= 15
            while v >= 255:
                out.append(255)
                v -= 255
            out.append(v)

    def seq(lit, m=0, off=0):  # one sequence: literals, then a match of m bytes at distance off (m=0: none)
        out.append(min(len(lit), 15) << 4 | min(max(m - 4, 0), 15))
        ext(len(lit))
        out.extend(lit)
        if m:
            out.extend(struct.pack('<H', off))
            ext(m - 4)

    while i < n - 12:
        key = src[i:i + 4]
        j = table.get(key)
        table[key] = i
        if j is None or i - j > 65535:
            i += 1
            continue
        m, mx = 4, n - 5 - i
        while m + 256 <= mx and src[j + m:j + m + 256] == src[i + m:i + m + 256]:
            m += 256
        while m < mx and src[j + m] == src[i + m]:
            m += 1
        seq(src[anchor:i], m, i - j)
        i = anchor = i + m
    seq(src[anchor:])
    return bytes(out)


def write_xnb(path, readers, body, lz4=False):
    payload = s7(len(readers)) + b''.join(sstr('Microsoft.Xna.Framework.Content.' + r) + b'\0\0\0\0'
                                          for r in readers) + s7(0) + s7(1) + body
    if lz4:
        data = lz4_block(payload)
        blob = b'XNBd\x05\x40' + struct.pack('<ii', 14 + len(data), len(payload)) + data
    else:
        blob = b'XNBd\x05\x00' + struct.pack('<i', 10 + len(payload)) + payload
    full = os.path.join(HERE, path + '.xnb')
    os.makedirs(os.path.dirname(full), exist_ok=True)
    with open(full, 'wb') as f:
        f.write(blob)


# ---------------------------------------------------------------- textures
def inside(shape, x, y, w, h):
    cx, cy, r = w / 2, h / 2, min(w, h) / 2
    d2 = (x + 0.5 - cx) ** 2 + (y + 0.5 - cy) ** 2
    if shape == 'fill':
        return True
    if shape == 'disc':
        return d2 <= r * r
    if shape == 'ring':
        return (0.72 * r) ** 2 <= d2 <= r * r
    if shape in ('dots', 'dots2'):  # a few 3x3 dots away from the edges (the tile stays seamless)
        pts = [(40, 30), (200, 60), (120, 130), (60, 210), (220, 190)] if shape == 'dots' else \
              [(90, 70), (170, 160), (30, 150)]
        return any(abs(x - px) <= 1 and abs(y - py) <= 1 for px, py in pts)
    if shape == 'block':
        return abs(x + 0.5 - cx) <= w * 0.2 and abs(y + 0.5 - cy) <= h * 0.12
    if shape == 'panel':
        return 64 <= x < w - 64 and 48 <= y < h - 48


def texture(path, w, h, shape, rgba):
    r, g, b, a = rgba
    on = bytes((r * a // 255, g * a // 255, b * a // 255, a))  # premultiplied alpha
    cache = {}
    pix = bytearray()
    for y in range(h):
        mask = [inside(shape, x, y, w, h) for x in range(w)]
        key = tuple(mask)
        if key not in cache:
            cache[key] = b''.join(on if m else b'\0\0\0\0' for m in mask)
        pix += cache[key]
    body = struct.pack('<iIIII', 0, w, h, 1, len(pix)) + pix
    write_xnb(path, ['Texture2DReader'], body, lz4=True)


# ---------------------------------------------------------------- sounds and songs
def sound(path, seconds=0.1, rate=44100):
    data = bytes(int(rate * seconds) * 2)
    fmt = struct.pack('<HHIIHHH', 1, 1, rate, rate * 2, 2, 16, 0)  # WAVEFORMATEX, PCM mono 16-bit
    body = (struct.pack('<i', len(fmt)) + fmt + struct.pack('<i', len(data)) + data +
            struct.pack('<iii', 0, len(data) // 2, int(seconds * 1000)))
    write_xnb(path, ['SoundEffectReader'], body, lz4=True)


def song(path, seconds=1):
    name = os.path.basename(path)
    # Song xnb = file name relative to the xnb, then ReadObject<int> duration in ms (reader #2 = Int32Reader)
    write_xnb(path, ['SongReader', 'Int32Reader'], sstr(name + '.ogg') + s7(2) + struct.pack('<i', seconds * 1000))
    if not shutil.which('oggenc'):
        return print(f'  oggenc missing: kept {path}.ogg as it is')
    subprocess.run(['oggenc', '-Q', '-r', '-B', '16', '-C', '1', '-R', '44100', '-q', '0', '-s', '1',
                    '-o', os.path.join(HERE, path + '.ogg'), '-'], input=bytes(44100 * 2 * seconds), check=True)


# ---------------------------------------------------------------- effects (MGFX v10, profile 0 = OpenGL)
SHAPES = {'float': (0, 3, 1, 1), 'float2': (1, 3, 1, 2), 'float4': (1, 3, 1, 4), 'float4x4': (2, 3, 4, 4),
          'int': (0, 2, 1, 1), 'texture2d': (3, 7, 0, 0)}


def param(name, kind):
    head = lambda cls, typ, rows, cols: (bytes([cls, typ]) + sstr(name) + sstr('') + struct.pack('<i', 0) +
                                         bytes([rows, cols]))
    if isinstance(kind, tuple):  # ('struct', count, members): array of unnamed structs
        members = plist(kind[2])
        element = b'\x04\x00' + sstr('') + sstr('') + struct.pack('<i', 0) + b'\0\0' + struct.pack('<i', 0) + members
        return head(4, 0, 0, 0) + struct.pack('<i', kind[1]) + element * kind[1] + struct.pack('<i', 0)
    cls, typ, rows, cols = SHAPES[kind]
    values = struct.pack('<%df' % (rows * cols), *([0.0] * rows * cols)) if typ in (1, 2, 3) else b''
    return head(cls, typ, rows, cols) + struct.pack('<ii', 0, 0) + values


def plist(params):
    return struct.pack('<i', len(params)) + b''.join(param(n, k) for n, k in params)


def effect_key(body):
    h = 2166136261 - (1 << 32)
    i32 = lambda v: (v + (1 << 31)) % (1 << 32) - (1 << 31)
    for b in body:
        h = i32((h ^ b) * 16777619)
    for op, sh in (('+<', 13), ('^>', 7), ('+<', 3), ('^>', 17), ('+<', 5)):
        v = h << sh if op[1] == '<' else h >> sh
        h = i32(h + v if op[0] == '+' else h ^ v)
    return h


def effect(name, params):
    params = params + [('Texture', 'texture2d')]
    shader = (b'\x00' + struct.pack('<i', len(GLSL)) + GLSL + b'\x01' + b'\0\0\0\0' + sstr('ps_s0') +
              bytes([len(params) - 1]) + b'\x00\x00')   # 1 sampler -> param `Texture`; 0 cbuffers, 0 attributes
    technique = (sstr(name) + struct.pack('<ii', 0, 1) + sstr('Pass1') +  # technique named after the file,
                 struct.pack('<iii', 0, -1, 0) + b'\0\0\0')  # so each key differs; VS -1 (SpriteBatch's), PS 0
    body = struct.pack('<ii', 0, 1) + shader + plist(params) + struct.pack('<i', 1) + technique
    mgfx = b'MGFX\x0a\x00' + struct.pack('<i', effect_key(body)) + body + b'MGFX'
    write_xnb('Effect/' + name, ['EffectReader'], struct.pack('<i', len(mgfx)) + mgfx)


# ---------------------------------------------------------------- fonts (mgcb)
SPRITEFONT = '''<?xml version="1.0" encoding="utf-8"?>
<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">
  <Asset Type="Graphics:FontDescription">
    <FontName>{ttf}</FontName>
    <Size>{size}</Size>
    <Spacing>0</Spacing>
    <UseKerning>true</UseKerning>
    <Style>Regular</Style>
    <DefaultCharacter>?</DefaultCharacter>
    <CharacterRegions>
      <CharacterRegion><Start>&#32;</Start><End>&#126;</End></CharacterRegion>
      <CharacterRegion><Start>&#160;</Start><End>&#160;</End></CharacterRegion>
      <CharacterRegion><Start>&#8239;</Start><End>&#8239;</End></CharacterRegion>
    </CharacterRegions>
  </Asset>
</XnaContent>
'''


def fonts():  # mgcb builds each distinct (size, ttf) once; the xnb is copied to every path using it.
    # (One mgcb run with both tex/menu/menu_L and TEX/MENU/MENU_L silently builds only one of them.)
    mgcb = shlex.split(os.environ.get('MGCB', 'mgcb' if shutil.which('mgcb') else ''))
    if not mgcb:
        return print('  mgcb missing (not on PATH, MGCB unset): kept the font .xnb files as they are')
    key = lambda px, ttf: f'{px}_' + os.path.basename(ttf)[:-4]
    with tempfile.TemporaryDirectory() as tmp:
        for px, ttf in sorted({(px, ttf) for _, px, ttf in FONTS}):
            with open(os.path.join(tmp, key(px, ttf) + '.spritefont'), 'w') as f:
                f.write(SPRITEFONT.format(ttf=ttf, size=px * 0.75))  # mgcb: points at 96 dpi -> px = pt * 4/3
        cmd = mgcb + ['/workingDir:' + tmp, '/outputDir:' + os.path.join(tmp, 'out'),
                      '/intermediateDir:' + os.path.join(tmp, 'obj'), '/platform:DesktopGL', '/compress',
                      '/importer:FontDescriptionImporter', '/processor:FontDescriptionProcessor'] + \
                     ['/build:' + n for n in sorted(os.listdir(tmp))]
        r = subprocess.run(cmd, capture_output=True, text=True, cwd=tmp)
        if r.returncode:
            print(r.stdout, r.stderr)
            raise SystemExit('mgcb failed (on arm64: apt-get install libfreetype-dev)')
        for path, px, ttf in FONTS:
            os.makedirs(os.path.dirname(os.path.join(HERE, path)), exist_ok=True)
            shutil.copyfile(os.path.join(tmp, 'out', key(px, ttf) + '.xnb'), os.path.join(HERE, path + '.xnb'))


if __name__ == '__main__':
    for t in TEXTURES:
        texture(*t)
    for s in SOUNDS:
        sound('AUDIO/EFFECT/' + s)
    for s in SONGS:
        song('AUDIO/MUSIC/' + s)
    for name, params in EFFECTS.items():
        effect(name, params)
    fonts()
    print(f'{len(TEXTURES)} textures, {len(SOUNDS)} sounds, {len(SONGS)} songs, {len(EFFECTS)} effects, '
          f'{len(FONTS)} fonts written under {HERE}')
